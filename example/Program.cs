// The engine's part, as a console program: loads the scene (builds its objects and sets the fields that Unity's
// inspector would set), runs its frames, and takes the player's input as typed commands (see README.md).

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using I2.Loc;
using UnityEngine;

// Every object made without a parent, in creation order. Make deactivates them, so fields can be
// set before any Awake runs, and look searches them in this order.
var roots = new List<GameObject>();

var data = Make("GameData");
data.AddComponent<AudioSource>();
// audioManager is set while GameData is still inactive, because GameDataSingleton.Awake calls it
// once the roots are activated. The AudioSource comes first because AudioManager reads it with
// GetComponent.
data.AddComponent<GameDataSingleton>().audioManager = data.AddComponent<AudioManager>();
data.AddComponent<AppEventHandler>();
Make("CoreLogic").AddComponent<CoreLogic>();
var characters = Make("CharactersManager").AddComponent<CharactersManager>();
characters.selectionCharacters = new[] { NewSprite("character0"), NewSprite("character1"), NewSprite("character2") };

var menu = Make("MainMenuView").AddComponent<MainMenuView>();
menu.mediaMessage = new[] { "Come and play!", "Can you beat my best score?" };

var score = Make("ScoreView").AddComponent<ScoreView>();
score.characterManager = characters;
score.bestScore = Add<UILabel>("bestScore", score.transform);
score.bestScore.gameObject.AddComponent<Localize>();
score.mediaMessage00 = new[] { "I just scored ", "New score: " };
score.mediaMessage01 = new[] { " points!", ". Can you beat it?" };

var gacha = Make("GachaView").AddComponent<GachaView>();
gacha.gameObject.AddComponent<ViewInputController>();
gacha.costGacha = 100;
gacha.possibleGemsSprite = new[] { NewSprite("gems5"), NewSprite("gems15and30"), NewSprite("gems50") };
gacha.tweenScaleLabelTap = Add<TweenScale>("tweenScaleLabelTap", gacha.transform);
gacha.tweenScaleLabelTap.duration = 0.5f;
gacha.buttons = Enumerable.Range(0, 4).Select(i => Add<UIButton>("button" + i, gacha.transform)).ToArray();
foreach (var button in gacha.buttons)
{
    Add<UI2DSprite>("icon", button.transform);
    Add<UILabel>("label", button.transform);
    button.gameObject.AddComponent<UIPlayTween>();
}

gacha.buttonsAnimatedAlpha = gacha.buttons.Select(b => b.gameObject.AddComponent<AnimatedAlpha>()).ToArray();

var dropDown = Make("DropDownView").AddComponent<DropDownView>();
dropDown.dropDownAndroid = Add<DropDown>("dropDownAndroid", dropDown.transform);
// The options are children of dropDownAndroid, so DropDown.Reset, which hides its children, closes
// them.
foreach (var option in new[] { "sound", "restorePurchases", "rateUs", "leaderboards" })
    Make(option, dropDown.dropDownAndroid.transform);

var banners = Make("ScoreBannerView").AddComponent<ScoreBannerView>();
banners.banners = new[] { Add<Banner>("banner0", banners.transform), Add<Banner>("banner1", banners.transform) };
// Only banner0 has a threshold. banner1 keeps 0, so its CheckIfIsAvailable is true for any
// currency of 0 or more.
banners.banners[0].minCurrency = 100;

View[] views =
{
    menu, Make("GamePlayView").AddComponent<GamePlayView>(), score, gacha, dropDown, banners,
    Make("CrossPromoView").AddComponent<CrossPromoView>(), Make("NoadsView").AddComponent<NoadsView>()
};
foreach (var view in views)
    Fill(view);

// The scene starts with every object active; then all views but the main menu are hidden, and a frame runs.
foreach (var root in roots)
    root.SetActive(true);
// Activating the roots made every view run Awake and OnEnable once, even those hidden here, which
// then get OnDisable. Only the menu stays live, so only its Start runs in this frame.
foreach (var view in views.Where(v => v != menu))
    view.gameObject.SetActive(false);
PlayerLoop.RunFrame();
View shown = menu;

string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    // A blank line gives no words, so FirstOrDefault is null and the null case skips it.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "show":
                // First throws for an unknown name, which is caught below. The old view is hidden
                // first, so its OnDisable runs before the new view's OnEnable. Showing the current
                // view re-enables it and adds one to EnabledTimes.
                var next = views.First(v => v.name == words[1]);
                shown.gameObject.SetActive(false);
                next.gameObject.SetActive(true);
                shown = next;
                break;
            case "tap":
                // An unknown method name gives null and then an exception, which is caught below.
                // A GameObject parameter is looked up by name under the view (null if absent). Any
                // other first parameter is parsed as an int, so a trailing 3 passes 3. Only one
                // argument is ever passed.
                var method = shown.GetType().GetMethod(words[1]);
                var parameters = method.GetParameters();
                object argument = parameters.Length == 0 ? null
                    : parameters[0].ParameterType == typeof(GameObject) ? Find(shown.transform, words[2])
                    : int.Parse(words[2]);
                method.Invoke(shown, parameters.Length == 0 ? null : new[] { argument });
                break;
            case "key":
                PlayerLoop.RunFrame(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "wait":
                // Seconds become frames of 0.05 s and are rounded: wait 1 runs 20 frames, and wait
                // 0.12 runs 2 (2.4 rounds down). InvariantCulture keeps the decimal point a dot in
                // every locale.
                var frames = Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
                for (var i = 0; i < frames; i++)
                    PlayerLoop.RunFrame();
                break;
            case "yes":
            case "no":
                if (!AlleTro.Dialog.AnswerOldest(words[0] == "yes"))
                    Console.WriteLine("no dialog is open");
                break;
            case "set":
                // Sets a GameDataSingleton property from text: set TotalCurrency 250 stores 250
                // through PlayerPrefs. An unknown name or text that will not convert throws, and
                // is caught below.
                var property = typeof(GameDataSingleton).GetProperty(words[1]);
                property.SetValue(GameDataSingleton.GetInstance, Convert.ChangeType(words[2], property.PropertyType));
                break;
            case "look":
                // With a name, the roots are searched in order and the first match is printed; no
                // match makes First throw. Without a name, the shown view's tree is printed.
                Look(words.Length > 1 ? roots.Select(r => Find(r.transform, words[1])).First(o => o != null) : shown.gameObject, "");
                break;
            case "quit":
                return;
            default:
                Console.WriteLine("unknown command; see README.md");
                break;
        }
    }
    catch (Exception e)
    {
        // Methods called through reflection wrap their exceptions in a TargetInvocationException,
        // so the inner exception holds the real message.
        Console.WriteLine("cannot do that: " + (e.InnerException ?? e).Message);
    }
}

// A child is attached to its parent and follows its active state. A root is deactivated and
// recorded in roots, so its behaviours wake only in the activation loop.
GameObject Make(string name, Transform parent = null)
{
    var gameObject = new GameObject(name);
    if (parent != null)
    {
        gameObject.transform.SetParent(parent);
        return gameObject;
    }

    gameObject.SetActive(false);
    roots.Add(gameObject);
    return gameObject;
}

T Add<T>(string name, Transform parent) where T : Component => Make(name, parent).AddComponent<T>();

Sprite NewSprite(string name) => new Sprite { name = name };

// Fills each public field of the view that the scene left unset with a child named after the field.
void Fill(View view)
{
    // Fields that already hold a value are skipped, as are value-type fields, which are never
    // null. Null strings or arrays match no branch and stay null.
    foreach (var field in view.GetType().GetFields().Where(f => f.GetValue(view) == null))
    {
        var type = field.FieldType;
        if (type == typeof(GameObject))
            field.SetValue(view, Make(field.Name, view.transform));
        else if (type == typeof(Transform))
            field.SetValue(view, Make(field.Name, view.transform).transform);
        else if (typeof(Component).IsAssignableFrom(type))
            field.SetValue(view, Make(field.Name, view.transform).AddComponent(type));
        else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            field.SetValue(view, Activator.CreateInstance(type));
        // Only the bare objects from the line above can be unnamed, since components take their
        // object's name in AddComponent. An AudioClip filled here is named after its field, and
        // PlayOneShot prints that name.
        if (field.GetValue(view) is UnityEngine.Object asset && asset.name == null)
            asset.name = field.Name;
    }
}

// Searches depth-first, each object before its children. Names repeat (every gacha button has an
// icon and a label), so the earliest match wins; null means none.
GameObject Find(Transform transform, string name)
{
    if (transform.gameObject.name == name)
        return transform.gameObject;
    for (var i = 0; i < transform.childCount; i++)
        if (Find(transform.GetChild(i), name) is GameObject found)
            return found;
    return null;
}

void Look(GameObject gameObject, string indent)
{
    var shows = gameObject.GetComponents<Component>().Select(c => c.Describe()).Where(d => d != null).ToList();
    Console.WriteLine(indent + gameObject.name + (shows.Count == 0 ? "" : ": " + string.Join(", ", shows)) +
        (gameObject.activeSelf ? "" : " (inactive)"));
    for (var i = 0; i < gameObject.transform.childCount; i++)
        Look(gameObject.transform.GetChild(i).gameObject, indent + "  ");
}
