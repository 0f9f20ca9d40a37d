/*
 * Swaps the player between three colored forms on the J, K and L keys, each form being a prefab
 * spawned as a child of this object. Every swap destroys the old child, records the new color,
 * then calls PlayerBeta.NotifyChange so movement values and animation bind to the new child. The
 * color name is also kept in a static string.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerBeta))]
public class Switcher : MonoBehaviour
{


    public GameObject redPrefab;
    public GameObject bluePrefab;
    public GameObject greenPrefab;

    public GameObject Player
    {
        get => player;
        set => player = value;
    }

    public PlayerColor PlayerType
    {
        get => _playerType;
        set => _playerType = value;
    }

    private GameObject player;
    private PlayerColor _playerType;
    private PlayerBeta pB;

    public static string currentPlayer;
    public enum PlayerColor
    {
        Red,
        Blue,
        Green
    }
    void Awake()
    {
        // Spawning in Awake ensures the first child exists before PlayerBeta reads it when Start
        // runs.
        Player = ChangeTo(PlayerColor.Blue);
        currentPlayer = "blue";
    }

    void Start()
    {
        pB = GetComponent<PlayerBeta>();
        pB.NotifyChange();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.J))
        {
            // Pressing the key of the current form still destroys and respawns it.
            Player = ChangeTo(PlayerColor.Blue);
            pB.NotifyChange();
            currentPlayer = "blue";
        }

        if (Input.GetKeyDown(KeyCode.K))
        {
            Player = ChangeTo(PlayerColor.Green);
            pB.NotifyChange();
            currentPlayer = "green";
        }

        if (Input.GetKeyDown(KeyCode.L))
        {
            Player = ChangeTo(PlayerColor.Red);
            pB.NotifyChange();
            currentPlayer = "red";
        }
    }

    GameObject ChangeTo(PlayerColor c)
    {
        // Unity defers Destroy to the end of the frame, so the old child briefly exists alongside
        // the new one.
        Destroy(Player);
        GameObject newPlayer = null;

        switch (c)
        {
            case PlayerColor.Red:
                newPlayer = Instantiate(redPrefab, transform);
                PlayerType = PlayerColor.Red;
                break;
            case PlayerColor.Blue:
                newPlayer = Instantiate(bluePrefab, transform);
                PlayerType = PlayerColor.Blue;
                break;
            case PlayerColor.Green:
                newPlayer = Instantiate(greenPrefab, transform);
                PlayerType = PlayerColor.Green;
                break;
        }

        return newPlayer;
    }
}
