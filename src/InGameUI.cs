/*
 * Base of a mini-game's own on-screen controls (CakeDropUI, CandyShopUI, CupcakeUI, ...). These sit
 * in the in-game HUD, which calls UpdateEnabled with the game being started: each one turns itself
 * on for its own game and off for every other.
 *
 * The game is the serialized field game. Left at None, it is worked out from the class: the last
 * part of its namespace (Callarix.CakeDrop.CakeDropUI -> CakeDrop), else its name less "UI"
 * (BowlingUI -> Bowling), else the table below for the two whose names say neither.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InGameUI : MonoBehaviour
{
	// Classes whose namespace and name do not spell their game.
	private static readonly Dictionary<string, Scenes> gamesByClassName = new Dictionary<string, Scenes>
	{
		{ "FashionParadeUI", Scenes.FashionBoutique },
		{ "SlingUI", Scenes.TorveDor },
	};

	[Header("In Game UI")]
	[Tooltip("The game these controls belong to; None works it out from the class.")]
	public Scenes game = Scenes.None;

	public Scenes Game
	{
		get
		{
			return game != Scenes.None ? game : GameFromClass(GetType());
		}
	}

	/// <summary>
	/// Shows these controls when the game started is theirs and hides them otherwise.
	/// </summary>
	public void UpdateEnabled(Scenes currentGame)
	{
		gameObject.SetActive(currentGame != Scenes.None && currentGame == Game);
	}

	public void Disable()
	{
		gameObject.SetActive(false);
	}

	private static Scenes GameFromClass(Type type)
	{
		Scenes found;
		if (gamesByClassName.TryGetValue(type.Name, out found))
		{
			return found;
		}

		string ns = type.Namespace;
		if (!string.IsNullOrEmpty(ns))
		{
			string lastPart = ns.Substring(ns.LastIndexOf('.') + 1);
			if (TryParseGame(lastPart, out found))
			{
				return found;
			}
		}

		string name = type.Name;
		if (name.EndsWith("UI", StringComparison.Ordinal))
		{
			name = name.Substring(0, name.Length - 2);
		}
		if (TryParseGame(name, out found))
		{
			return found;
		}

		return Scenes.None;
	}

	private static bool TryParseGame(string name, out Scenes game)
	{
		return Enum.TryParse(name, false, out game) && StoreSettingsController.IsGame(game) && Enum.IsDefined(typeof(Scenes), game);
	}
}
