using UnityEngine;

public class Singleton
{
    /// <summary>
    /// Static, so every Singleton hands out the one instance.
    /// </summary>
    private static Singleton instance;
    public Singleton GetInstance()
    {
        if(instance == null)
        {
            instance = new Singleton();
        }
        return instance;
    }
}
