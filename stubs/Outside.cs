// Small replacements for outside code the scripts use: TMPro's text widgets, DialogueEditor's
// conversation manager, SUPERCharacter's interfaces and a plain Steamworks stand-in client (no
// network, no sign-in). Written from the callers in src/, not from those libraries' code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text;

        public void SetText(string value) => text = value;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_InputField : UnityEngine.UI.Selectable
    {
        public string text;
    }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public class OptionData
        {
            public string text;
        }

        public int value;
        public List<OptionData> options = new List<OptionData>();
        internal string shown;

        public void RefreshShownValue() => shown = value < options.Count ? options[value].text : null;
    }
}

namespace DialogueEditor
{
    /// <summary>A conversation asset; the host calls its node events.</summary>
    public class NPCConversation : MonoBehaviour
    {
    }

    /// <summary>Records the active conversation and keeps the dialogue variables.</summary>
    public class ConversationManager : MonoBehaviour
    {
        internal readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        internal NPCConversation active;

        public static ConversationManager Instance { get; private set; }

        void Awake() => Instance = this;

        public void StartConversation(NPCConversation conversation) => active = conversation;
        public void SetInt(string name, int value) => variables[name] = value;
        public void SetBool(string name, bool value) => variables[name] = value;
    }
}

namespace SUPERCharacter
{
    public interface IInteractable
    {
        bool Interact();
    }

    public interface ICollectable
    {
        void Collect();
    }
}

namespace Steamworks
{
    /// <summary>Plain in-process client: no network, no account.</summary>
    public static class SteamClient
    {
        internal static bool running;
        internal static int callbackRuns;

        /// <summary>
        /// appid and asyncCallbacks are ignored and nothing connects; only a second call made
        /// before Shutdown throws.
        /// </summary>
        public static void Init(uint appid, bool asyncCallbacks = true)
        {
            if (running)
            {
                throw new InvalidOperationException("Steam client is already initialised.");
            }
            running = true;
        }

        public static void RunCallbacks() => callbackRuns++;
        public static void Shutdown() => running = false;
    }

    public static class SteamUserStats
    {
        internal static readonly Dictionary<string, bool> achieved = new Dictionary<string, bool>();

        public static IEnumerable<Data.Achievement> Achievements => achieved.Keys.ToList().Select(k => new Data.Achievement(k));
    }
}

namespace Steamworks.Data
{
    public struct Achievement
    {
        public Achievement(string name) => Name = name;

        public string Name { get; }
        public bool State => SteamUserStats.achieved.TryGetValue(Name, out bool s) && s;

        /// <summary>
        /// apply is ignored and nothing is sent or stored; the name is only marked in the in-memory
        /// table, while the real Trigger also stores stats when apply is true.
        /// </summary>
        public bool Trigger(bool apply = true)
        {
            if (!SteamClient.running)
            {
                return false;
            }
            SteamUserStats.achieved[Name] = true;
            return true;
        }
    }
}
