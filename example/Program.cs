// The start: the host's part of the game. It opens "HomeScreen", then plays the engine's input
// from standard input, one command a line:
//   click OBJECT METHOD [ARG]   a UI button: that public method of a script on the named object
//   key KEY                     a key (KeyCode name) pressed for one frame
//   touch OBJECT OBJECT         a contact between two objects' colliders
//   wait SECONDS                frames for that long
//   show                        the active scene's objects, UI and coins
using System;
using System.Linq;
using System.Reflection;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Install comes first so that its sceneLoaded handler is in place when HomeScreen loads,
        // and can build that scene's objects.
        Scenes.Install();
        SceneManager.LoadScene("HomeScreen");
        // Input starts once the home screen has faded in.
        Engine.Run(1);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            // Empty entries are dropped, so extra spaces between words do no harm: "wait   2"
            // gives the two words wait and 2.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines, and lines whose first word starts with #, are skipped without being
            // echoed.
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Command(words);
        }
    }

    /// <summary>
    /// Each case reads its arguments by position: click needs at least three words, and key, touch
    /// and wait need the words named in their forms.
    /// </summary>
    public static void Command(string[] words)
    {
        switch (words[0])
        {
            case "click": Click(words[1], words[2], words.Length > 3 ? words[3] : null); break;
            // Enum.Parse is case-sensitive and throws on a name that is not a KeyCode member, so
            // "Escape" works where "escape" fails.
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.Frames(1); break;
            case "touch": Touch(Find(words[1]), Find(words[2])); break;
            // InvariantCulture makes "0.5" mean half a second whatever decimal separator the
            // machine uses.
            case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    public static GameObject Find(string name)
    {
        // Among objects that share a name, active ones win: the key !activeInHierarchy sorts false
        // first, and the stable OrderBy keeps SceneObjects order among equals.
        GameObject go = Engine.SceneObjects().Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (!go) Console.WriteLine("no object named " + name);
        return go;
    }

    static void Click(string objectName, string method, string argument)
    {
        GameObject go = Find(objectName);
        if (!go) return;
        GameObject fade = Engine.SceneObjects().FirstOrDefault(o => o.name == "Fade");
        // While the overlay is active with raycastTarget on, every click is refused, so clicks
        // made during a scene fade have no effect.
        if (fade && fade.activeInHierarchy && fade.GetComponent<Image>().raycastTarget)
        {
            Console.WriteLine("blocked: the fade overlay covers the screen");
            return;
        }
        // Scripts are tried in GetComponents order, and only the first with a public instance
        // method of exactly that name is invoked; an overloaded name makes GetMethod throw
        // AmbiguousMatchException.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo target = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (target == null) continue;
            ParameterInfo[] parameters = target.GetParameters();
            // A method without parameters gets no argument; otherwise ARG is converted to the
            // first parameter's type, e.g. "1" becomes int 1 for SliderMenu.ScrollButtonIndex,
            // which then selects "Player2".
            target.Invoke(script, parameters.Length == 0 ? null : new object[] { Convert.ChangeType(argument, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) });
            return;
        }
        Console.WriteLine("no public method " + method + " on " + objectName);
    }

    /// <summary>A contact: OnTriggerEnter2D where either collider is a trigger, else OnCollisionEnter2D.</summary>
    public static void Touch(GameObject a, GameObject b)
    {
        if (!a || !b || !a.activeInHierarchy || !b.activeInHierarchy) return;
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        if (!ca || !cb) { Console.WriteLine("no collider on " + (!ca ? a.name : b.name)); return; }
        // One trigger collider is enough to make it a trigger contact, and each side receives the
        // other side's collider.
        if (ca.isTrigger || cb.isTrigger)
        {
            // DontRequireReceiver lets an object that has no such handler take the message without
            // an error.
            a.SendMessage("OnTriggerEnter2D", cb, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTriggerEnter2D", ca, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            a.SendMessage("OnCollisionEnter2D", new Collision2D(cb), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter2D", new Collision2D(ca), SendMessageOptions.DontRequireReceiver);
        }
    }

    static void Show()
    {
        // Coins come from the live TotalCoins where the scene has one, else from the saved value,
        // which is 0 if it was never saved.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", coins " + (TotalCoins.Static ? TotalCoins.Static.totalCoins : PlayerPrefs.GetInt("TotalCoins")) +
            ", map level " + LevelsMap.CharacterLevel + (LevelsMap.IsLockMouse ? " (locked)" : ""));
        // Only active root objects start a tree; the overload below prints their active
        // descendants, one indent deeper per level.
        foreach (GameObject go in Engine.SceneObjects().Where(go => go.activeInHierarchy && go.transform.parent == null))
            Show(go, "  ");
    }

    static void Show(GameObject go, string indent)
    {
        string line = indent + go.name + " " + go.transform.position;
        if (go.transform.localScale != Vector3.one) line += " scale " + go.transform.localScale;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (text) line += " text \"" + text.text + "\"";
        // Fill is printed with two decimals, and alpha only when it is below 1, e.g. " fill 0.50
        // alpha 0.30".
        if (image) line += " fill " + image.fillAmount.ToString("0.00") + (image.color.a < 1 ? " alpha " + image.color.a.ToString("0.00") : "");
        if (image && image.sprite) line += " sprite " + image.sprite.name;
        if (sprite && sprite.sprite) line += " sprite " + sprite.sprite.name;
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            if (go.transform.GetChild(i).gameObject.activeInHierarchy) Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
