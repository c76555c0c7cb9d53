using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's and the physics' part of the start program: runs one typed command, then prints
/// what the screen shows.
/// </summary>
public static class Play
{
    const float Step = 0.02f;

    /// <summary>
    /// Runs one command line; a line that can't be read gets one line saying so.
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            bool done = words.Length > 0 && words[0] switch
            {
                "click" => words.Length is 3 or 4 && Click(words[1], words[2], words.Length == 4 ? float.Parse(words[3], CultureInfo.InvariantCulture) : (float?)null),
                "swipe" => words.Length == 3 && Swipe(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)),
                "touch" => words.Length == 3 && Touch(words[1], words[2]),
                "key" => words.Length == 2 && Key(Enum.Parse<KeyCode>(words[1], true)),
                "wait" => words.Length == 2 && Wait(float.Parse(words[1], CultureInfo.InvariantCulture)),
                _ => false
            };
            if (!done)
            {
                Console.WriteLine("can't read: " + line);
                return;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("can't read: " + line);
            return;
        }
        catch (Exception e)
        {
            // As on the engine, a script's error is logged and play goes on.
            Console.WriteLine("[error] " + e.GetType().Name + ": " + e.Message);
        }
        Show();
    }

    /// <summary>
    /// Prints each open window with its texts.
    /// </summary>
    public static void Show()
    {
        foreach (IGrouping<GameObject, GameObject> window in Host.objects.Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null).GroupBy(Root))
        {
            Console.WriteLine(window.Key.name + ": " + string.Join(", ", window.Select(g =>
                g.name + "=" + g.GetComponent<Text>().text + (g.GetComponent<Button>()?.interactable == false ? " (off)" : ""))));
        }
    }

    /// <summary>
    /// A button's click: calls the public method of the named object's script (or SetActive of the
    /// object itself) with the number, when given; then a frame runs. An inventory button that is
    /// off does nothing.
    /// </summary>
    static bool Click(string name, string method, float? number)
    {
        GameObject target = Host.objects.FirstOrDefault(g => g.name == name);
        if (target == null)
        {
            return false;
        }
        int count = number == null ? 0 : 1;
        foreach (object script in Host.Components(target).Prepend<object>(target))
        {
            MethodInfo found = script.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
            if (found != null)
            {
                Button button = InventoryButton(script, method, number);
                if (button?.interactable == false)
                {
                    Console.WriteLine("the button is off: " + button.name);
                    return true;
                }
                Type type = count == 0 ? null : found.GetParameters()[0].ParameterType;
                object[] args = count == 0 ? null : new[] { type == typeof(bool) ? number != 0 : Convert.ChangeType(number.Value, type) };
                found.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                Host.Frame(Step);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The inventory's button that makes this call, if one does: the game turns a button off while
    /// the player owns none of its item.
    /// </summary>
    static Button InventoryButton(object script, string method, float? number)
    {
        if (!(script is GameController game) || number == null)
        {
            return null;
        }
        int n = Convert.ToInt32(number.Value);
        return method switch
        {
            "ChooseArrow" => game.arrowsButtons[n],
            "ChooseHat" => n == 0 ? game.btnFirstHelm : game.buttonHats[n],
            _ => null
        };
    }

    /// <summary>
    /// A drag on the swipe button while it is shown: pointer down, the mouse moved over five frames,
    /// release.
    /// </summary>
    static bool Swipe(float dx, float dy)
    {
        SimpleSwipe swipe = UnityEngine.Object.FindObjectOfType<SimpleSwipe>();
        if (GameObject.Find("SwipeButton") == null || swipe == null)
        {
            Console.WriteLine("the swipe button is not shown");
            return true;
        }
        swipe.SetOnOff(true);
        Host.mouseDown = true;
        Host.Frame(Step);
        for (int i = 0; i < 5; i++)
        {
            Host.mousePosition = Host.mousePosition + new Vector3(dx / 5, dy / 5, 0);
            Host.Frame(Step);
        }
        swipe.SetOnOff(false);
        Host.mouseUp = true;
        Host.Frame(Step);
        return true;
    }

    /// <summary>
    /// The physics finds the newest free object (no body, or one neither kinematic nor static) whose
    /// name starts with the given one touching the newest enabled collider with the tag; then a frame
    /// runs.
    /// </summary>
    static bool Touch(string name, string tag)
    {
        GameObject mover = Host.objects.LastOrDefault(g => g.name.StartsWith(name) && g.activeInHierarchy && g.GetComponent<Collider2D>() != null && Free(g.GetComponent<Rigidbody2D>()));
        Collider2D other = Host.objects.Where(g => g.CompareTag(tag) && g.activeInHierarchy).Select(g => g.GetComponent<Collider2D>()).LastOrDefault(c => c != null && c.enabled);
        if (mover == null || other == null)
        {
            Console.WriteLine("nothing to touch: " + name + " " + tag);
            return true;
        }
        Host.Touch(mover.GetComponent<Collider2D>(), other);
        Host.Frame(Step);
        return true;
    }

    static bool Free(Rigidbody2D body) => body == null || !body.isKinematic && body.bodyType != RigidbodyType2D.Static;

    static bool Key(KeyCode key)
    {
        Host.key = key;
        Host.Frame(Step);
        return true;
    }

    static bool Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Step); i++)
        {
            Host.Frame(Step);
        }
        return true;
    }

    static GameObject Root(GameObject g)
    {
        Transform t = g.transform;
        while (t.parent != null)
        {
            t = t.parent;
        }
        return t.gameObject;
    }
}
