/*
 * Registers a Yarn Spinner command named quit that closes the application through
 * Application.Quit.
 */
using UnityEngine;

public class QuitGameCommand : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<Yarn.Unity.DialogueRunner>().AddCommandHandler(
            "quit",
            () => { this.Quit(); }
        );
    }

    void Quit()
    {
        Application.Quit();
    }
}
