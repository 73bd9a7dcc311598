// The start: plays Unity's part for the game's scenes. It builds a scene's objects from the
// src/ classes, sets their [SerializeField] fields as a saved scene would, runs frames, and
// turns typed lines into taps, keys and calls.
//   dotnet run --project host -- soal|hadiah|iklan
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Holds no scene state itself: Load rebuilds Engine.objects and rereads PlayerPrefs, so tests can
/// load scene after scene in one process.
/// </summary>
public static class Host
{
    const string Usage = "commands: click NAME | swipe left|right | type TEXT | key Escape | gui [LABEL] | guitext TEXT | ads show|hide | migme login|share TEXT|signout | show";

    public static void Main(string[] args)
    {
        // Any name but soal, hadiah or iklan makes Load return false, so only the usage line is
        // printed.
        if (args.Length == 0 || !Load(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project host -- soal|hadiah|iklan");
            return;
        }
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) { Command(line); }
    }

    public static bool Load(string scene)
    {
        // Resetting here lets a later Load start clean; PlayerPrefs.Load rereads whichever file
        // PLAYERPREFS names at this moment.
        Engine.objects.Clear();
        Engine.quit = false;
        PlayerPrefs.Load();
        if (scene == "soal") { Soal(); }
        else if (scene == "hadiah") { Hadiah(); }
        else if (scene == "iklan") { Obj("tutupIklan").AddComponent<CloseIklan>(); }
        else { return false; }
        // The ad object is added after the scene's own objects, so Frame starts and updates it
        // after theirs; the ads command finds it by the name iklan.
        Set(Obj("iklan").AddComponent<GarroTecAds>(), "id", "kuis");
        // Starts every active script only after all fields are set, then runs frames for at least
        // one second of game time and until every coroutine has ended.
        Engine.Run();
        return true;
    }

    public static void Command(string line)
    {
        // Splits at the first space only: in type hello world the argument is hello world, and an
        // empty line prints the usage.
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                // Find takes the first object of that name; an inactive ancestor makes it count as
                // missing.
                GameObject go = Find(arg);
                if (go == null || !go.activeInHierarchy) { Console.WriteLine("no " + arg + " to click"); return; }
                Engine.Pointer(go, 0);
                break;
            case "swipe" when arg == "left" || arg == "right":
                // A press on no object, dragged 100 pixels: for left, x goes from 240 (half of the
                // 480-pixel screen) to 140.
                Engine.Pointer(null, arg == "left" ? -100 : 100);
                break;
            case "type":
                // Works only after a script has opened the keyboard; done hands that script the
                // text.
                if (Engine.keyboard == null || !Engine.keyboard.active) { Console.WriteLine("no keyboard open"); return; }
                Engine.keyboard.text = arg;
                Engine.keyboard.done = true;
                break;
            case "key" when arg == "Escape":
                // Frame clears keyUp after one frame, so only the first frame of the Run below
                // sees Escape.
                Engine.keyUp = KeyCode.Escape;
                break;
            case "gui":
                // GUI.Button clears the label on a match, so only the first button drawn with that
                // label is pressed; gui alone matches a button whose text is empty.
                Engine.guiPress = arg;
                break;
            case "guitext":
                // TextField leaves guiText set, so every visible TextField drawn in that frame
                // returns it.
                Engine.guiText = arg;
                break;
            case "ads" when arg == "show" || arg == "hide":
                GarroTecAds ads = Find("iklan").GetComponent<GarroTecAds>();
                if (arg == "show") { ads.Show(); } else { ads.Hide(); }
                break;
            case "migme":
                Migme(arg);
                // Migme runs its own frames, so it skips the Run below.
                return;
            case "show":
                Show(null, "");
                Console.WriteLine("bintang=" + PlayerPrefs.GetInt("bintang", 0));
                return;
            // Also reached by swipe, key and ads when their guard fails, as in swipe up.
            default:
                Console.WriteLine(Usage);
                return;
        }
        Engine.Run();
    }

    public static GameObject Find(string name) { return Engine.objects.Find(go => go.name == name); }

    // The game's part: the first migme command sets MigmeManager up and hands it a cover object.
    static void Migme(string arg)
    {
        // instance stays null until init, so only the first migme command sets it up.
        if (MigmeManager.instance == null)
        {
            MigmeManager.id = "YOUR_MIGME_CLIENT_ID";
            MigmeManager.callback = "quizapp://migme/oauth/callback";
            MigmeManager.init();
            MigmeManager.instance.goCover = Obj("cover", null, false);
            Engine.Frame();
        }
        MigmeUser user = MigmeManager.instance;
        if (arg == "login") { user.Auth(); }
        else if (arg.StartsWith("share ")) { user.share(arg.Substring(6)); }
        else if (arg == "signout") { user.SignOut(); }
        else { Console.WriteLine(Usage); return; }
        Engine.Run();
        Console.WriteLine("migme: " + user.isAuth + " " + user.id + " " + user.username + " " + user.email);
    }

    static void Show(Transform parent, string indent)
    {
        foreach (GameObject go in Engine.objects)
        {
            // Only active children of parent are printed, so an inactive object hides its whole
            // subtree; newlines print as a backslash and n to keep one line per object.
            if (go.transform.parent != parent || !go.activeSelf) continue;
            TextMesh t = go.GetComponent<TextMesh>();
            Console.WriteLine(indent + go.name + (t == null ? "" : ": " + t.text.Replace("\n", "\\n")));
            Show(go.transform, indent + "  ");
        }
    }

    static void Soal()
    {
        // tipe is an enum field, set from an int by Set: 1 for the question, 2 for each answer, 0
        // for twitter.
        TextMesh soal = Field<Writing>("soal", "tap disini utk mengisi soal", null, "tipe", 1);
        TextMesh[] jawab = new TextMesh[3];
        for (int i = 0; i < jawab.Length; i++) { jawab[i] = Field<Writing>("jawab" + i, "tap disini utk jawaban", null, "tipe", 2); }
        TextMesh twitter = Field<Writing>("twitter", "@ <tap disini utk twittermu>", null, "tipe", 0);
        GameObject kirim = Obj("kirim");
        AudioClip buttPress = new AudioClip { name = "buttPress" };
        Set(kirim.AddComponent<SubmitSoal>(), "soal", soal, "jawab", jawab, "twitter", twitter, "soundSour", kirim.AddComponent<AudioSource>(),
            "buttPress", buttPress, "notif", Obj("notif", null, false), "notifGagal", Obj("notifGagal", null, false));
        Obj("efek").AddComponent<HilangEffect>();
    }

    static void Hadiah()
    {
        TextMesh koin = Text("koin", "", null);
        RedeemController control = koin.gameObject.AddComponent<RedeemController>();
        GameObject[] deals = new GameObject[3];
        for (int i = 0; i < deals.Length; i++)
        {
            deals[i] = Obj("deal" + i);
            deals[i].transform.position = new Vector3(5 * (i - 1), 0);
            foreach (string name in new[] { "Bintang", "Nama", "Penjelasan", "Diskon" }) { Text(name, "", deals[i]); }
            Obj("diskonLam", deals[i]).AddComponent<SpriteRenderer>();
            Obj("foto", deals[i]).AddComponent<SpriteRenderer>();
        }
        GameObject kanan = Obj("kanan");
        kanan.AddComponent<Collider2D>();
        GameObject kiri = Obj("kiri");
        kiri.AddComponent<Collider2D>();

        // Inactive pop-ups hide their children, so click refuses ambil, ok or batal until a script
        // shows them.
        GameObject popUpEmail = Obj("popUpEmail", null, false);
        TextMesh nama = Field<WriteHadiah>("nama", "", popUpEmail);
        TextMesh email = Field<WriteHadiah>("email", "", popUpEmail);
        GameObject ambil = Obj("ambil", popUpEmail);
        GameObject confirm = Obj("confirm", null, false);
        TextMesh namaConfirm = Text("namaConfirm", "", confirm);
        TextMesh emailConfirm = Text("emailConfirm", "", confirm);
        GameObject ok = Obj("ok", confirm);
        GameObject batal = Obj("batal", confirm);
        GameObject tidakCukup = PopUp("tidakCukup", "tutupTidakCukup");
        GameObject berhasil = PopUp("berhasil", "tutupBerhasil");
        GameObject gagal = PopUp("gagal", "tutupGagal");
        GameObject habis = Obj("habis", null, false);
        Obj("kembali", habis).AddComponent<kembaliHabis>();

        Set(ambil.AddComponent<Ambilhadiah>(), "namatext", nama, "emailtext", email, "namaConfirmtext", namaConfirm, "emailConfirmtext", emailConfirm, "popUpEmail", popUpEmail, "confirm", confirm);
        Set(batal.AddComponent<BatalConfirm>(), "emailEntry", popUpEmail, "confirm", confirm, "namatext", nama, "emailtext", email, "namaConfirmtext", namaConfirm, "emailConfirmtext", emailConfirm);
        Set(ok.AddComponent<ConfirmHadiah>(), "namaT", namaConfirm, "emailT", emailConfirm, "control", control, "popUpBerhasil", berhasil, "popUpGagal", gagal, "confirm", confirm);
        Set(Obj("tukar", deals[1]).AddComponent<KlikToRedeem>(), "control", control, "popUp", popUpEmail, "tidakCukup", tidakCukup);
        Set(Obj("back").AddComponent<BackOnHadiah>(), "peringatanTidakCukup", tidakCukup, "popUpEmail", popUpEmail);
        Set(Obj("diskon").AddComponent<RedeemDiskon>(), "idDiskon", "1");

        // Deal photos are blank placeholders, one for each deal in hadiah.xml.
        string xml = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "hadiah.xml"));
        // One Sprite per <list>, so four lists give four sprites; hadiah.xml comes from the build
        // output folder, and ReadAllText throws if it is missing.
        Sprite[] foto = new Sprite[Regex.Matches(xml, "<list>").Count];
        for (int i = 0; i < foto.Length; i++) { foto[i] = new Sprite(); }
        // Its fields are set last, once every pop-up and deal exists; any Start it has runs only
        // in Load's Run.
        Set(control, "jumKoin", koin, "peringatanHabis", habis, "popUpNamaEmail", popUpEmail, "popUpCheckInput", confirm, "dealsList", deals,
            "dataXML", new TextAsset(xml), "spriteHadiah", foto, "nextButt", kanan, "prevButt", kiri);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // The constructor adds the object to Engine.objects, so creation order is the order in
        // which Frame visits objects.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static TextMesh Text(string name, string text, GameObject parent)
    {
        TextMesh t = Obj(name, parent).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    // A text field with the script that writes into it (Writing or WriteHadiah).
    static TextMesh Field<T>(string name, string text, GameObject parent, params object[] fields) where T : MonoBehaviour, new()
    {
        TextMesh t = Text(name, text, parent);
        Set(Set(t.gameObject.AddComponent<T>(), "text", t), fields);
        return t;
    }

    /// <summary>
    /// An inactive pop-up whose close child gets kembaliHadiah, with the pop-up itself as its
    /// warning.
    /// </summary>
    static GameObject PopUp(string name, string tutup)
    {
        GameObject popUp = Obj(name, null, false);
        Set(Obj(tutup, popUp).AddComponent<kembaliHadiah>(), "warning", popUp);
        return popUp;
    }

    // Sets [SerializeField] fields as a saved scene would: pairs of field name and value.
    static T Set<T>(T target, params object[] fields)
    {
        // fields alternates a field name and its value; names are looked up, public or not, on the
        // static type T.
        for (int i = 0; i < fields.Length; i += 2)
        {
            FieldInfo f = typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An int given for an enum field, as tipe 1, is converted by Enum.ToObject; any other
            // value must already fit the field's type.
            f.SetValue(target, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, fields[i + 1]) : fields[i + 1]);
        }
        return target;
    }
}
