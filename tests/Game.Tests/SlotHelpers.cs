using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Assets.Main.src.game;
using Assets.Main.src.game.common;
using Assets.Main.src.game.engines;
using UnityEngine;

namespace Game.Tests
{
    // What the slot test classes share (they derive from it): reaching a slot through the host and reading what it
    // shows, and a slot's level set up in-process for its engine's scoring.
    public abstract class SlotHelpers
    {
        internal const string Screens = "CanvasMain/ScreenHolder/";
        internal const string Tiles = Screens + "MainMenuScreen(Clone)/SlotGamesScroller(Clone)/ScrollRect/Content/";
        internal const string Top = Screens + "LevelScreen(Clone)/ListaTop(Clone)/";
        internal const string Balance = Top + "CoinInfoBar/VirtualCurrencyText";
        internal const string Boss = "inspect LevelEngineBoss LevelEngineBoss ";

        // A collect may be followed by the rate-us popup, which hides the slot until it closes.
        internal static readonly string[] RateUsLater = { "click " + Screens + "RateUsPopup(Clone)/Panel/LaterButton", "wait 1" };

        // From the start: the slot tile (the n-th) played, open at the first level.
        internal static string[] OpenTile(int tile) => new[] { "wait 10", "click " + Tiles + "ItemBig(Clone)#" + tile + "/PlayButton", "wait 3" };

        // From the start: the player raised to the slot's unlock level by the service code, then its tile played.
        internal static string[] OpenAtLevel(int level, int tile) =>
            OpenTile(tile).Take(1).Concat(Code("MainMenuScreen(Clone)", "setlevel " + level)).Concat(OpenTile(tile).Skip(1)).ToArray();

        // A service-key code typed through Options (the top bar's menu) on the screen shown now.
        internal static string[] Code(string screen, string code) => new[]
        {
            "click " + Screens + screen + "/ListaTop(Clone)/MenuButton", "wait 1", "click " + Screens + "OptionsPopup(Clone)/Panel/InsertCodeButton", "wait 1",
            "type " + Screens + "ServiceKeyPopup(Clone)/Panel/Inputfield \"" + code + "\"", "click " + Screens + "ServiceKeyPopup(Clone)/Panel/SendButton", "wait 1",
            "click " + Screens + "ServiceKeyPopup(Clone)/Panel/CloseButton", "wait 1", "click " + Screens + "OptionsPopup(Clone)/Panel/CloseButton", "wait 1",
        };

        // A spin forced to pay the multiplier (LevelEngineBoss, as in the inspector).
        internal static string[] Force(float multiplier) => new[] { Boss + "_testNasobok " + multiplier, Boss + "ZadelNasobok" };

        // The slot's paytable opened from its bottom bar, shown and closed.
        internal static string[] PayTable(string bot) => new[]
        {
            "click " + bot + "/InfoButton", "wait 1", "show " + Screens + "PayTablePopup(Clone)", "click " + Screens + "PayTablePopup(Clone)/Panel/BackButton", "wait 1",
        };

        internal static string Run(params string[][] parts) => HostRun.Run(HostRun.NewDataFolder(), parts.SelectMany(p => p).ToArray());

        // What came after the last echo of the command.
        internal static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

        internal static string Money(long credits) => string.Format("\"${0:#,##0}\"", credits);
        internal static string Credits(long credits) => string.Format("VirtualCurrencyText \"{0:#,##0}\"", credits);
        internal static long Number(string text) => long.Parse(text.Replace(",", "").Replace("$", ""));

        // The amounts shown under the name ("$1,000" or "1,000"), in order.
        internal static List<long> Amounts(string output, string name) =>
            Regex.Matches(output, name + " \"([$0-9,]+)\"").Select(m => Number(m.Groups[1].Value)).ToList();

        // The engine's win-data generator pressed through the inspector in a run of its own, whose data folder holds the
        // Assets/Resources folder the generator writes to.
        internal static (string data, string output) Generate(string[] open, string level, string engine)
        {
            var data = HostRun.NewDataFolder();
            Directory.CreateDirectory(Path.Combine(data, "Assets", "Resources"));
            return (data, HostRun.Run(data, open.Append("inspect " + level + " " + engine + " Generuj").ToArray()));
        }

        internal static List<T> GeneratedWinData<T>(string data, string name)
        {
            using var stream = File.OpenRead(Path.Combine(data, "Assets", "Resources", name + ".txt"));
#pragma warning disable SYSLIB0011
            return (List<T>)new BinaryFormatter().Deserialize(stream);
#pragma warning restore SYSLIB0011
        }

        // ---- in-process ----

        const BindingFlags Own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static object Call(object target, string method, params object[] args) => target.GetType().GetMethod(method, Own).Invoke(target, args);

        internal static object Field(object target, string name) => target.GetType().GetField(name, Own).GetValue(target);

        // A slot's level from its prefab with its reels (Valec1, Valec2, ...) listed and its lines defined; the running
        // engine stays the one the level's Awake replaced.
        internal static T NewLevel<T>(string level) where T : LevelEngine
        {
            var running = LevelEngine.Instance;
            var engine = Object.Instantiate(Resources.Load<GameObject>("Levels/" + level)).GetComponent<T>();
            LevelEngine.Instance = running;
            var reels = Enumerable.Range(1, 5).Select(n => typeof(T).GetField("Valec" + n)).TakeWhile(f => f != null)
                .Select(f => (ValecScript)f.GetValue(engine)).ToList();
            typeof(LevelEngine).GetField("_valce", Own).SetValue(engine, reels);
            Call(engine, "DefineLines");
            return engine;
        }

        // The same with the reels' tiles made by the engine's own InitValce, for SetBoard.
        internal static T NewLevelWithReelTiles<T>(string level) where T : LevelEngine
        {
            var engine = NewLevel<T>(level);
            foreach (var reel in Reels(engine)) reel._rotateItemsTypes = new List<int> { 1, 2, 3, 4, 5 };
            Call(engine, "InitValce", false);
            return engine;
        }

        static List<ValecScript> Reels(LevelEngine engine) => (List<ValecScript>)typeof(LevelEngine).GetField("_valce", Own).GetValue(engine);

        // A board, reel by reel from the bottom row up (the order of a prototype's SymbolTypes), on the reels' shown tiles.
        internal static void SetBoard(LevelEngine engine, IList<int> board)
        {
            var reels = Reels(engine);
            int rows = board.Count / reels.Count;
            for (int i = 0; i < board.Count; i++) reels[i / rows]._valecItems[i % rows + 1].SetType(board[i]);
        }

        // The slot's committed win data as the game reads it (WinPrototypes.InitWinData), read aside: the running
        // WinPrototypes stays the instance.
        internal static WinPrototypes CommittedWinData(string level)
        {
            var running = WinPrototypes.Instance;
            var prototypes = new GameObject("WinPrototypes").AddComponent<WinPrototypes>();
            prototypes.InitWinData("Levels/" + level);
            Object.DestroyImmediate(prototypes.gameObject);
            WinPrototypes.Instance = running;
            return prototypes;
        }
    }
}
