// Stand-in for the analytics SDK: each event is written to the log with its arguments.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FenriVo
{
	public class EventManager : MonoBehaviour
	{
		/// <summary>The component in the scene, if any.</summary>
		public static EventManager Instance;

		void Awake() => Instance = this;

		static void Write(string name, params object[] args) => Debug.Log("Analytics " + name + " " + string.Join(" ", args));

		public static void ButtonClick(string name) => Write("ButtonClick", name);
		public static void StartLevel(string name, string levelMode) => Write("StartLevel", name, levelMode);
		public static void LevelWin(string name, string levelMode) => Write("LevelWin", name, levelMode);
		public static void LevelLose(string name, string levelMode) => Write("LevelLose", name, levelMode);
		public static void GameOver(string levelMode) => Write("GameOver", levelMode);
		public static void LootAppend(string name, int volume) => Write("LootAppend", name, volume);
		public static void LootConsume(string name, int volume, string target) => Write("LootConsume", name, volume, target);
		public static void InappShopButtonClick() => Write("InappShopButtonClick");
		public static void InappItemButtonClick(string name, string inappItemID) => Write("InappItemButtonClick", name, inappItemID);
		public static void InappPurchaseCompleted(string inappItemID) => Write("InappPurchaseCompleted", inappItemID);
		public static void InappPurchaseFailed(string inappItemID) => Write("InappPurchaseFailed", inappItemID);
		public static void InappPurchaseCancelled(string inappItemID) => Write("InappPurchaseCancelled", inappItemID);
		public static void InappPurchaseRefunded(string inappItemID) => Write("InappPurchaseRefunded", inappItemID);
		public static void InappPurchaseRestored(bool result) => Write("InappPurchaseRestored", result);
		public static void Custom(string name, Dictionary<string, string> args) =>
			Write("Custom", name, string.Join(",", args.Select(a => a.Key + "=" + a.Value)));
	}
}
