/*
 * A Panel subclass that adds no behaviour; Close and OnHide only call the base Panel.
 */
using DG.Tweening;
using TorvaRa;
using Callarix;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionPanel : Panel 
{
	public override void Close()
	{
		base.Close ();

	}

	protected override void OnHide()
	{
		base.OnHide();
	}
}
