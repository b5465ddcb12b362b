/*
 * Cycles a material's texture offset through (0, 0), (2.5, 0) and (2.5, 2.5), advancing one step
 * each time more than swapTime seconds pass.
 */
using UnityEngine;


public class HomewaresScreen : MonoBehaviour {

    /// <summary>
    /// Changing this material's offset affects every renderer that shares the material.
    /// </summary>
    [SerializeField]
    private Material screenMat;
    [SerializeField]
    private float swapTime;

    private int screenIndex;

    private float swapTimer;
	
	// Update is called once per frame
	void Update () {
		swapTimer += Time.deltaTime;
        if (swapTimer > swapTime)
        {
            // Resetting to zero rather than subtracting drops any time beyond swapTime.
            swapTimer = 0;
            SwapScreen();
        }
    }

    private void SwapScreen()
    {
        if (screenIndex == 0)
        {
            screenMat.mainTextureOffset = new Vector2(0, 0);
        }
        if (screenIndex == 1)
        {
            screenMat.mainTextureOffset = new Vector2(2.5f, 0);
        }
        if (screenIndex == 2)
        {
            screenMat.mainTextureOffset = new Vector2(2.5f, 2.5f);
        }

        screenIndex++;
        if (screenIndex == 3)
        {
            screenIndex = 0;
        }
    }
}
