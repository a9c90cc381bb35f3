// The host's part, played by a console program (it is not Unity): it builds the game's scenes and
// prefabs with the objects, names, tags, components and field values that the scripts look up or that
// a scene's inspector would set, loads "Start", then reads commands, one a line, that stand for the
// input of a phone, running at least one frame after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Printed for an unknown word, a missing word, a number that will not parse, or a tap whose
    /// argument count does not fit the method.
    /// </summary>
    const string Usage = "Commands: tap OBJECT METHOD [ARG], back, banner, pointer X Y, frames N, show OBJECT, quit";

    public static void Main()
    {
        // Scenes must be registered before LoadScene asks for "Start".
        RegisterScenes();
        SceneManager.LoadScene("Start");
        // The Start scene's objects get one frame before the first command is read.
        Host.Frame();
        string line;
        // The loop stops at the end of input or once Host.quit is set, whether by the quit command
        // or during a frame.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // When commands come from a file or pipe, echoing them puts each command beside the
            // output it causes.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                // At most four words, so ARG keeps its spaces: "tap Menu Show a b" gives "tap",
                // "Menu", "Show" and "a b".
                Run(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    static void Run(string[] words)
    {
        int frames = 1;
        Action input = null;
        switch (words.Length > 0 ? words[0] : string.Empty)
        {
            case "tap":
                // With no ARG the method is invoked with null arguments, which fits a method
                // without parameters; otherwise it gets one string.
                object[] args = words.Length > 3 ? new object[] { words[3] } : null;
                // The delegate runs inside the first frame, so the tap lands where a touch would,
                // among that frame's scripts.
                input = () => Tap(words[1], words[2], args);
                break;
            case "back":
                // Unity reports Android's back button as Escape.
                Host.PressKey(KeyCode.Escape);
                break;
            case "banner":
                input = () => Console.WriteLine(GoogleMobileAds.Api.BannerView.Tap() ? "Banner tapped" : "No banner on screen");
                break;
            case "pointer":
                // The invariant culture makes "1.5" parse the same on any machine locale.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "frames":
                // "frames N" runs N frames with no input; zero or a negative N runs none.
                frames = int.Parse(words[1]);
                break;
            case "show":
                // The object is printed before the frame, and one frame still follows.
                Show(words[1]);
                break;
            case "quit":
                Host.quit = true;
                // Returning here skips the frame loop.
                return;
            default:
                // An unknown or empty line still advances one frame.
                Console.WriteLine(Usage);
                break;
        }
        // A frame that sets Host.quit ends the run early; input goes to the first frame only.
        for (int i = 0; i < frames && !Host.quit; i++) Host.Frame(i == 0 ? input : null);
    }

    /// <summary>
    /// A button press: the public method on the script of the active object that has it, as onClick calls it.
    /// </summary>
    static void Tap(string path, string name, object[] args)
    {
        // GameObject.Find returns only active objects, and a path with '/' is matched against the
        // hierarchy.
        GameObject target = GameObject.Find(path);
        MethodInfo method = null;
        // FirstOrDefault stops at the first script whose type has a public instance method of that
        // name, so method is left holding that script's method.
        MonoBehaviour script = target == null ? null : target.GetComponents<MonoBehaviour>().FirstOrDefault(b => (method = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance)) != null);
        if (script == null)
        {
            Console.WriteLine("No active object " + path + " with a method " + name);
            return;
        }
        try
        {
            method.Invoke(script, args);
        }
        catch (TargetInvocationException e)
        {
            // The script's own exception is logged the way Unity logs one thrown from onClick, and
            // the command loop goes on.
            Debug.LogError(e.InnerException);
        }
        catch (TargetParameterCountException)
        {
            Console.WriteLine(Usage);
        }
    }

    /// <summary>
    /// The object's active flag and position, and what its plain components hold.
    /// </summary>
    static void Show(string path)
    {
        GameObject target = Host.Find(path, true);
        if (target == null)
        {
            Console.WriteLine("No object " + path);
            return;
        }
        // activeSelf is the object's own flag; it stays true under an inactive parent.
        Console.WriteLine(path + ": active " + target.activeSelf + ", position " + target.transform.position);
        // Scripts are skipped; only the engine components are listed, by their public fields.
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is MonoBehaviour)))
        {
            FieldInfo[] fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            string held = string.Join(", ", fields.Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(UnityEngine.Object)).Select(f => f.Name + " " + Describe(f.GetValue(component))));
            Console.WriteLine("  " + component.GetType().Name + ": " + held);
        }
    }

    static string Describe(object value)
    {
        // A string is quoted so that an empty string shows as "" instead of nothing.
        if (value == null) return "none";
        return value is string ? "\"" + value + "\"" : value.ToString();
    }

    static void RegisterScenes()
    {
        Host.RegisterScene("Start", () =>
        {
            // NameParentForIcon names the IconPlace object that Start_Screen builds, under which
            // NorvaRixAdsIcon puts its icon.
            ADS ads = Make("Reclama", null, typeof(ADS), typeof(AudioSource), typeof(ToastMessageScript)).GetComponent<ADS>();
            ads.NameParentForIcon = "IconPlace";
            // Anchors at (1, 1) pin the icon to IconPlace's top-right corner, and the -90 offsets
            // move it 90 units left and 90 down from there.
            ads.AnchorMin = new Vector2(1, 1);
            ads.AnchorMax = new Vector2(1, 1);
            ads.BannerPositionX = -90;
            ads.BannerPositionY = -90;
            Make("Initializer", null, typeof(Initializer));
            Make("Music", null, typeof(fon_sound), typeof(AudioSource));
        });

        Host.RegisterScene("Start_Screen", () =>
        {
            MainCamera();
            // option_camera gets the same CanvasScaler, here with a scale factor of 1.5.
            GameObject canvas = Ui("Canvas", null, typeof(CanvasScaler), typeof(option_camera));
            canvas.GetComponent<CanvasScaler>().scaleFactor = 1.5f;
            canvas.GetComponent<option_camera>().canvas = canvas.GetComponent<CanvasScaler>();
            GameObject menu = Ui("Menu", canvas, typeof(Main_button_1));
            Label("StartText", menu, "Start");
            Label("MoreGamesText", menu, "MoreGames");
            Label("RateText", menu, "Rate");
            Ui("IconPlace", canvas);
            // The same builder makes the dialog that Game_Screen hands to rotate.rate_wind.
            menu.GetComponent<Main_button_1>().fon_rate = RateDialog(canvas);
            PrivacyWindow(canvas);
        });

        Host.RegisterScene("Selection_Screen", () =>
        {
            MainCamera();
            GameObject canvas = Ui("Canvas", null);
            // GameObject.Find cannot reach an inactive object, so ADV, like finish_wind, fon_rate
            // and the privacy window, reaches its script only through a field set here.
            GameObject adv = Ui("ADV", canvas, typeof(Image));
            Label("ads_text", adv, "ads_text");
            Label("yes", adv, "yes");
            Label("no", adv, "no");
            adv.SetActive(false);
            Ui("Select", canvas, typeof(Select_button_1)).GetComponent<Select_button_1>().ADV = adv;
            Ui("lock_3", canvas, typeof(Image));
            Ui("lock_4", canvas, typeof(Image));
        });

        Host.RegisterScene("Game_Screen", () =>
        {
            MainCamera();
            GameObject canvas = Ui("Canvas", null);
            Make("Mask", canvas, typeof(SpriteRenderer));
            Make("Mask_2", canvas, typeof(SpriteRenderer));
            GameObject finish = Ui("finish_wind", canvas);
            Ui("btn_share", finish, typeof(Image), typeof(Button));
            Label("great", finish, "great");
            finish.SetActive(false);
            // GetComponents returns the components in the order they were added, so index 1 is the
            // second AudioSource, made disabled.
            GameObject mower = Ui("LawnMower", null, typeof(rotate), typeof(AudioSource), typeof(AudioSource));
            mower.GetComponents<AudioSource>()[1].enabled = false;
            rotate script = mower.GetComponent<rotate>();
            script.lawnMover = mower;
            script.rate_wind = RateDialog(canvas);
            script.finish_wind = finish;
            Make("image1_0", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
            Make("SteamMobile", null, typeof(ParticleSystem));
        });

        Host.RegisterScene("Share_Screen", () =>
        {
            MainCamera();
            GameObject canvas = Ui("Canvas", null);
            Ui("Share", canvas, typeof(Share_buttons));
            Ui("ScreenShot", canvas, typeof(Image));
        });

        Host.RegisterPrefab("NorvaRixAdsPrefabs/NorvaRixAdsCanvas", () =>
        {
            // A prefab builder returns its root object.
            GameObject root = Ui("NorvaRixAdsCanvas", null, typeof(NorvaRixAdsScheduler));
            GameObject body = Ui("BodyPanel", Ui("Panel", root));
            Ui("Image", body, typeof(Image));
            Ui("headerText", Ui("Header", body), typeof(Text));
            Ui("Text", Ui("GoBtn", body, typeof(Button)), typeof(Text)).GetComponent<Text>().text = "Download";
            return root;
        });

        Host.RegisterPrefab("Prefab/fon_maska_1", () => Make("fon_maska_1", null, typeof(SpriteRenderer)));
    }

    /// <summary>
    /// The rating dialog, inactive: stars, the cancel button's two labels (txt_1, txt_2) and the
    /// feedback form that a low rating opens.
    /// </summary>
    static GameObject RateDialog(GameObject canvas)
    {
        GameObject dialog = Ui("fon_rate", canvas, typeof(Image), typeof(LocalizedSprite), typeof(rate_script), typeof(AudioSource));
        dialog.GetComponent<LocalizedSprite>().key = "fon_rate";
        rate_script script = dialog.GetComponent<rate_script>();
        script.star_up = Art("star_up");
        script.star_down = Art("star_down");
        // Resources.Load gives null when no asset is at that path.
        script.rate_1 = Resources.Load<Sprite>("Sprites/Rate/bcg1");
        script.rate_2 = Resources.Load<Sprite>("Sprites/Rate/bcg3");
        script.Send_audio = dialog.GetComponent<AudioSource>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject star = Ui("star_" + i, dialog, typeof(Image), typeof(Button));
            star.tag = "stars";
            // x is 85·i − 255: i = 1 gives −170, i = 3 gives 0 and i = 5 gives 170, five stars 85
            // apart centred on the dialog, 20 up.
            star.GetComponent<RectTransform>().anchoredPosition = new Vector2(85 * i - 255, 20);
            star.GetComponent<Image>().sprite = script.star_up;
        }
        GameObject cancel = Ui("cancel", dialog, typeof(Button));
        script.txt_1 = Label("txt_1", cancel, "later").GetComponent<Text>();
        script.txt_2 = Label("txt_2", cancel, "cancel").GetComponent<Text>();
        // Only txt_1 shows at first.
        script.txt_2.enabled = false;
        Label("text_intro", dialog, "rate_text").GetComponent<Text>().enabled = false;
        Label("text_enter", dialog, "comment").GetComponent<Text>().enabled = false;
        Ui("InputField", dialog, typeof(InputField)).GetComponent<InputField>().enabled = false;
        GameObject send = Ui("send", dialog, typeof(Image), typeof(Button));
        send.GetComponent<Image>().enabled = false;
        Label("SendText", send, "send");
        // The children are made first and the dialog switched off last, so they keep their own
        // active flags under an inactive parent.
        dialog.SetActive(false);
        return dialog;
    }

    /// <summary>
    /// The privacy window, inactive until PrivacyWindowControl turns it on.
    /// </summary>
    static void PrivacyWindow(GameObject canvas)
    {
        GameObject window = Ui("PrivacyPolicyWindow", canvas, typeof(PrivacyPolicyApplyWindow));
        GameObject policy = Ui("Policy", window, typeof(TextComponentResize));
        GameObject content = Ui("Content", policy);
        Text text = Ui("PolicyText", content, typeof(Text)).GetComponent<Text>();
        GameObject check = Ui("Check", window, typeof(Button));
        Ui("RetryText", check, typeof(Text), typeof(PrivacyLocalizedText)).GetComponent<PrivacyLocalizedText>().key = "PrivacyPolicy.Retry";
        GameObject enter = Ui("PolicyEnterText", window, typeof(Text), typeof(Button));
        GameObject apply = Ui("Apply", window, typeof(Button));
        Ui("ApplyText", apply, typeof(Text), typeof(PrivacyLocalizedText)).GetComponent<PrivacyLocalizedText>().key = "PrivacyPolicy.Apply";
        PrivacyPolicyApplyWindow script = window.GetComponent<PrivacyPolicyApplyWindow>();
        // These fields are private, so they are set by reflection, as the scene loader would.
        Set(script, "Apply", apply);
        Set(script, "Policy", policy);
        Set(script, "Check", check);
        Set(script, "PolicyText", text);
        Set(script, "Window", window.GetComponent<RectTransform>());
        Set(script, "Content", content.GetComponent<RectTransform>());
        Set(script, "PolicyEnterText", enter.GetComponent<Text>());
        Set(script, "PolicyEnterTextButton", enter.GetComponent<Button>());
        Set(script, "ApplyButton", apply.GetComponent<Button>());
        Set(policy.GetComponent<TextComponentResize>(), "TextComponent", text);
        Set(policy.GetComponent<TextComponentResize>(), "Content", content.GetComponent<RectTransform>());
        window.SetActive(false);
        // The window is already inactive when the control is made, and the control reaches it only
        // through this field.
        Set(Make("PrivacyControl", canvas, typeof(PrivacyWindowControl)).GetComponent<PrivacyWindowControl>(), "PrivacyWindow", window);
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // The GameObject constructor adds the components in the order given.
        GameObject made = new GameObject(name, components);
        // worldPositionStays false keeps the local position at zero under the parent.
        if (parent != null) made.transform.SetParent(parent.transform, false);
        return made;
    }

    static GameObject Ui(string name, GameObject parent, params Type[] components)
    {
        // RectTransform comes first, so it takes the Transform's place before any UI component is
        // added.
        return Make(name, parent, components.Prepend(typeof(RectTransform)).ToArray());
    }

    static GameObject Label(string name, GameObject parent, string key)
    {
        // The Text's own string is not set here; LocalizedText holds the key.
        GameObject label = Ui(name, parent, typeof(Text), typeof(LocalizedText));
        label.GetComponent<LocalizedText>().key = key;
        return label;
    }

    static void MainCamera()
    {
        GameObject camera = Make("Main Camera", null, typeof(Camera));
        // The tag is what Camera.main looks for, and z = -10 keeps the camera in front of sprites
        // at z = 0.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>
    /// A private [SerializeField] field, set as Unity's scene loader sets it.
    /// </summary>
    static void Set(object script, string field, object value)
    {
        // Only non-public instance fields are searched: a public or misspelt name makes GetField
        // return null, and the call throws NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    /// <summary>
    /// Art that a scene refers to: a blank placeholder.
    /// </summary>
    static Sprite Art(string name)
    {
        // A 1×1 texture cut whole, with its pivot in the centre.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }
}
