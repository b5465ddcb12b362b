/*
 * Review prompt panel that closes when ReviewSuccess is called.
 */
using UnityEngine;
using TorvaRa;

public class ReviewPanel : Panel
{
    [SerializeField] private string googlePlayURL;


    public void Review()
    {
    }

    public void ReviewSuccess()
    {
        Close();
    }
}
