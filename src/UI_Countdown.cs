/*
 * Hides the three, two, one and go countdown objects when the component wakes, so none of them
 * shows until it is activated elsewhere.
 */
using UnityEngine;

public class UI_Countdown : MonoBehaviour
{
    [SerializeField]
    private GameObject numberThree;
    [SerializeField]
    private GameObject numberTwo;
    [SerializeField]
    private GameObject numberOne;
    [SerializeField]
    private GameObject numberGo;
    
    void Awake()
    {
        numberThree.SetActive(false);

        numberTwo.SetActive(false);

        numberOne.SetActive(false);

        numberGo.SetActive(false);
    }
}
