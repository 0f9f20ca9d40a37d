using UnityEngine;

public class Singleton
{
    /// <summary>
    /// Held per object, not static, so each Singleton made with new keeps its own instance.
    /// </summary>
    private Singleton instance;
    public Singleton GetInstance()
    {
        if(instance == null)
        {
            instance = new Singleton();
        }
        return instance;
    }
}
