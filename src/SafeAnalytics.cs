/*
 * Wraps the FenriVo.EventManager analytics calls behind a null check on its Instance. Level start,
 * win, lose and game over also raise StartEvent or EndEvent whether or not the manager exists, so
 * subscribers still run when analytics are dropped. While CustomDuplicate is true, the button,
 * level, game-over and loot events are also re-sent through Custom as one flattened name with an
 * empty argument dictionary, and that copy is dropped too when the manager is absent. In-app
 * purchase events get no such copy.
 */
using UnityEngine;

/// <summary>
/// Every call is forwarded only while FenriVo.EventManager.Instance exists. Events sent before then
/// are dropped, not queued.
/// </summary>
public static class SafeAnalytics
{
	public delegate void EmptyEventType();


	/// <summary>
	/// Both events start with an empty anonymous delegate, so StartEvent() and EndEvent() can be
	/// invoked without a null check even with no subscribers. Outside code can't remove that
	/// delegate with -=, so the invocation never hits null.
	/// </summary>
	public static event EmptyEventType EndEvent = delegate {};
	public static event EmptyEventType StartEvent = delegate {};

	/// <summary>
	/// Nothing here reassigns it, so every duplicate branch below runs; setting it false stops only
	/// the flattened Custom copies.
	/// </summary>
	private static bool CustomDuplicate = true;

	public static void ButtonClick(string name)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.ButtonClick(name);
		}

		if (CustomDuplicate)
		{
			// Example: ButtonClick("play") also sends Custom("button_play").
			Custom("button_" + name);
		}
	}

	public static void StartLevel(string name, string levelMode)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.StartLevel(name, levelMode);

		}
		// Raised after the manager call, and raised even when the manager is absent.
		StartEvent();

		if (CustomDuplicate)
		{
			Custom("start_level_" + name + "_" + levelMode);
		}
	}

	public static void LevelWin(string name, string levelMode)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.LevelWin(name, levelMode);

		}
		
		EndEvent();

		if (CustomDuplicate)
		{
			Custom("level_win_" + name + "_" + levelMode);
		}
	}

	public static void LevelLose(string name, string levelMode)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.LevelLose(name, levelMode);

		}
		EndEvent();

		if (CustomDuplicate)
		{
			Custom("Level_lose_" + name + "_" + levelMode);
		}
	}

	public static void GameOver(string levelMode)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.GameOver(levelMode);

		}
		EndEvent();

		if (CustomDuplicate)
		{
			Custom("game_over_" + levelMode);
		}
	}

	public static void LootAppend(string name, int volume)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.LootAppend(name, volume);
		}

		if (CustomDuplicate)
		{
			// Example: LootAppend("gold", 5) also sends Custom("loot_append_gold_5").
			Custom("loot_append_" + name + "_" + volume.ToString());
		}
	}

	public static void LootConsume(string name, int volume, string target)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.LootConsume(name, volume, target);
		}

		if (CustomDuplicate)
		{
			// Unlike LootAppend, the flattened name leaves out volume: LootConsume("gold", 5,
			// "shop") sends "loot_consume_gold_shop".
			Custom("loot_consume_" + name + "_" + target);
		}
	}

	public static void InappShopButtonClick()
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.InappShopButtonClick();
		}
	}

	public static void InappItemButtonClick(string name, string inappItemID)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.InappItemButtonClick(name, inappItemID);
		}
	}

	public static void InappPurchaseCompleted(string inappItemID)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.InappPurchaseCompleted(inappItemID);
		}
	}

	public static void InappPurchaseFailed(string inappItemID)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.InappPurchaseFailed(inappItemID);
		}
	}

	public static void InappPurchaseCancelled(string inappItemID)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.InappPurchaseCancelled(inappItemID);
		}
	}

	public static void InappPurchaseRefunded(string inappItemID)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.InappPurchaseRefunded(inappItemID);
		}
	}

	public static void InappPurchaseRestored(bool result)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.InappPurchaseRestored(result);
		}
	}

	public static void Custom(string name)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			// A fresh empty dictionary is passed, so the manager receives an argument map here
			// rather than null.
			FenriVo.EventManager.Custom(name, new System.Collections.Generic.Dictionary<string, string>());
		}
	}

	public static void Custom(string name, System.Collections.Generic.Dictionary<string, string> args)
	{
		if (FenriVo.EventManager.Instance != null)
		{
			FenriVo.EventManager.Custom(name, args);
		}
	}
}
