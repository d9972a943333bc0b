// The start: plays the host's part. It builds the scenes, loads "00_main" and reads a player's input
// from standard input, one command a line, printing what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] _args)
    {
        // The seed is the first argument when one is given, else the tick count, so only runs
        // started with the same number repeat.
        Start(_args.Length > 0 ? int.Parse(_args[0]) : Environment.TickCount);
        string line;
        // Reads until standard input ends, echoing each line after "> " so the transcript shows
        // which command produced which output.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    /// <summary>
    /// A new start of the phone's player, with Random seeded so that a run can be repeated.
    /// </summary>
    public static void Start(int _seed)
    {
        Host.Reset();
        UnityEngine.Random.InitState(_seed);
        Scenes.Register();
        Host.LoadScene("00_main");
        Host.Frame();
    }

    /// <summary>
    /// One command: tap X Y, click NAME, send NAME METHOD, set NAME VALUE, wait SECONDS or show.
    /// </summary>
    public static void Run(string _line)
    {
        string[] word = _line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
        {
            return;
        }
        // Any command but wait and tap that has a second word must name an existing object, so
        // even "show Canvas" stops here when Canvas is absent.
        bool named = word.Length > 1 && word[0] != "wait" && word[0] != "tap";
        GameObject target = named ? GameObject.Find(word[1]) : null;
        if (named && target == null)
        {
            Console.WriteLine("nothing named " + word[1] + " on the screen");
            return;
        }
        switch (word[0])
        {
            case "tap":
                Host.Tap(new Vector2(Number(word[1]), Number(word[2])));
                break;
            case "click":
                target.GetComponent<Button>().onClick.Invoke();
                break;
            case "send":
                target.SendMessage(word[2]);
                break;
            // This guarded case is tried first: an object with a Slider takes the number, and any
            // other is treated as an InputField.
            case "set" when target.GetComponent<Slider>() != null:
                target.GetComponent<Slider>().value = Number(word[2]);
                break;
            case "set":
                // The words after the name are joined again with single spaces, so "set NameField
                // Ala  ma" sets "Ala ma".
                target.GetComponent<InputField>().text = string.Join(" ", word.Skip(2));
                break;
            case "wait":
                // wait hands its seconds to Host.Run and returns, skipping the single frame that
                // the acting commands get below.
                Host.Run(Number(word[1]));
                return;
            case "show":
                Console.Write(Show());
                return;
            default:
                Console.WriteLine("commands: tap X Y, click NAME, send NAME METHOD, set NAME VALUE, wait SECONDS, show");
                return;
        }
        // Reached only after tap, click, send or set: one frame lets the action's effects show
        // before the next command.
        Host.Frame();
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    private static float Number(string _text) => float.Parse(_text, CultureInfo.InvariantCulture);

    /// <summary>
    /// The screen in words: the open panels, the texts, images, sliders and fields, and in a game the
    /// board (blocks by kind, '+' a drop place that can be tapped, '.' empty) and the scale's angle.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        // Null when there is no Canvas, no Animator on it, or nothing has been played yet, and the
        // line is then left out.
        string state = GameObject.Find("Canvas")?.GetComponent<Animator>()?.state;
        if (state != null)
        {
            screen.Append("screen: " + state + "\n");
        }
        foreach (Transform shown in Object.FindObjectsOfType<Transform>().Where(t => new[] { "Panel", "Icon", "Loading" }.Any(t.gameObject.name.EndsWith)))
        {
            screen.Append("shown: " + shown.gameObject.name + "\n");
        }
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        {
            string colour = text.color.ToString() == Color.white.ToString() ? "" : " (" + text.color + ")";
            // Windows line breaks are replaced first so that no lone "\r" remains, and every text
            // stays on one output line.
            screen.Append(text.gameObject.name + ": " + text.text.Replace("\r\n", " / ").Replace("\n", " / ") + colour + "\n");
        }
        foreach (Image image in Object.FindObjectsOfType<Image>())
        {
            screen.Append(FormattableString.Invariant($"{image.gameObject.name}: {image.sprite?.name} alpha {image.color.a:0.##}\n"));
        }
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
        {
            screen.Append(FormattableString.Invariant($"{slider.gameObject.name}: {slider.value:0.##} of {slider.maxValue:0.##}\n"));
        }
        foreach (InputField field in Object.FindObjectsOfType<InputField>())
        {
            screen.Append(field.gameObject.name + ": [" + field.text + "]\n");
        }
        GameObject szala = GameObject.Find("Szala");
        if (szala != null)
        {
            Block[] blocks = Object.FindObjectsOfType<Block>();
            // Draws from the highest rounded block row or Rows - 1, whichever is greater: a block
            // at y 6.4 gives top 6, so seven rows appear.
            int top = blocks.Select(b => Mathf.RoundToInt(b.transform.localPosition.y)).Append(Scenes.Rows - 1).Max();
            for (int y = top; y >= 0; y--)
            {
                char[] row = Enumerable.Repeat('.', Scenes.Columns).ToArray();
                // Places are marked before blocks so a block in the same cell overwrites its '+';
                // only places with an enabled collider count.
                foreach (TouchBlock place in Object.FindObjectsOfType<TouchBlock>().Where(p => p.GetComponent<BoxCollider2D>().enabled && Cell(p.transform).y == y))
                {
                    row[Cell(place.transform).x] = '+';
                }
                foreach (Block block in blocks.Where(b => Cell(b.transform).y == y))
                {
                    // Ids 0 to 10 print as one character of the string, e.g. 10 as 'A'; id 12
                    // prints '?'.
                    row[Cell(block.transform).x] = block.blockId == 12 ? '?' : "0123456789A"[block.blockId];
                }
                screen.Append("row " + y + ": " + new string(row) + "\n");
            }
            float angle = szala.transform.rotation.eulerAngles.z;
            // Euler z lies in 0 to 360, so angles above 180 are shown negative, e.g. 350 as -10.0.
            screen.Append(FormattableString.Invariant($"scale angle: {(angle > 180f ? angle - 360f : angle):0.0}\n"));
        }
        return screen.ToString();
    }

    private static (int x, int y) Cell(Transform _transform) =>
        (Mathf.RoundToInt(_transform.localPosition.x), Mathf.RoundToInt(_transform.localPosition.y));
}
