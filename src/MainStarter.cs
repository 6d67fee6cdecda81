using UnityEngine;
using Adic;
using Framework.Managers.States;

public class MainStarter : MonoBehaviour
{
    [Inject]
    StateManager stateManager;

    public MainStarter()
    {

    }
    // Use this for initialization
    void Start()
    {
        // Fills the [Inject] field; stateManager is null before this runs.
        this.Inject();

        stateManager.LoadScene("1");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
