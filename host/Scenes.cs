/*
 * Builds the game's two scenes from code. Register maps scene 0 to Loading and scene 1 to Room,
 * and Engine.LoadScene later runs the matching builder. Short helpers create named objects,
 * colliders, animations and the plain data records (actions, answers, events, shop items) that the
 * components read. Room creates the controller object first, because almost every later component
 * stores its Cont in a field. The rest is wired as objects with components and arrays whose
 * positions other entries refer to, so reordering an array changes which entry a number points at.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

// Stand-in for the night-vision image effect: only its enabled flag is used
public class NightVision : MonoBehaviour { }

// The two scenes, built in code as the Unity editor would have saved them
public static class Scenes
{
	/// <summary>
	/// The number is the index that Engine.LoadScene takes; Host loads 0 first.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(0, "Loading", Loading);
		Engine.RegisterScene(1, "Main", Room);
	}

	/// <summary>
	/// The text is read once, while the scene is built, and stored as a plain string.
	/// </summary>
	static string T(int n) => Localization.GetText(n);
	/// <summary>
	/// Each call makes a new object. Two calls with the same name give two distinct assets that
	/// share only the name.
	/// </summary>
	static Texture Tex(string n) => new Texture { name = n };
	static Sprite Spr(string n) => new Sprite { name = n };
	static AnimationClip Clip(string n, float length = 1) => new AnimationClip { name = n, length = length };

	/// <summary>
	/// The position is written after parenting, so the coordinates are world coordinates, not
	/// offsets from the parent. A tag is set only when one is given.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		var g = new GameObject(name, parent);
		g.transform.position = new Vector3(x, y, z);
		if (tag != null) g.tag = tag;
		return g;
	}
	static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
	/// <summary>
	/// Solid by default. The cat, the table bypass and the bin target pass true to get triggers.
	/// </summary>
	static BoxCollider Box(GameObject g, float sx = 1, float sy = 1, float sz = 1, bool trigger = false)
	{
		var b = Add<BoxCollider>(g);
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}
	/// <summary>
	/// Each clip is registered under its own name, so it can be played by that name.
	/// </summary>
	static Animation Anim(GameObject g, params AnimationClip[] clips)
	{
		var a = Add<Animation>(g);
		foreach (var c in clips) a.AddClip(c, c.name);
		return a;
	}
	/// <summary>
	/// Returns the same object, so it can wrap an Obj call inline and leave the object built but
	/// inactive.
	/// </summary>
	static GameObject Off(GameObject g) { g.SetActive(false); return g; }

	static ObjectAction Act(int name, GameObject controller, string message, int messageNum = -1, string himself = null, int num = 0, bool disable = true) =>
		new ObjectAction { nameNum = name, controller = controller, message = message, messageNum = messageNum, messageHimself = himself, num = num, disableAction = disable };
	/// <summary>
	/// Same fields as Act, plus the children. nextSelect becomes 1 only when at least one child is
	/// given, otherwise 0.
	/// </summary>
	static MainActions Main(int name, GameObject controller, string message, int messageNum = -1, string himself = null, int num = 0, bool disable = true, params ChildAction[] children) =>
		new MainActions { nameNum = name, controller = controller, message = message, messageNum = messageNum, messageHimself = himself, num = num, disableAction = disable, nextSelect = children.Length > 0 ? 1 : 0, actions = children };
	static ChildAction Child(int name, GameObject controller, string message, int messageNum = -1, string himself = null, int num = 0, bool disable = true) =>
		new ChildAction { nameNum = name, controller = controller, message = message, messageNum = messageNum, messageHimself = himself, num = num, disableAction = disable };
	/// <summary>
	/// go defaults to true. The window, ceiling lamp, shelf and cat pass false.
	/// </summary>
	static ClickObject Click(GameObject g, Cont c, int actionNum = 0, bool go = true, params MainActions[] actions)
	{
		var co = Add<ClickObject>(g);
		co.c = c;
		co.actionNum = actionNum;
		co.go = go;
		co.actions = actions;
		return co;
	}

	/// <summary>
	/// A nonzero reply sets answer to "reply" and stores the number; zero leaves answer empty.
	/// Example: Ans(128, "EndEvent", 2, 50, 293, -15) gives nameNum 128, messageNum 2, money 50,
	/// answerNum 293 and minusMoodPercent -15.
	/// </summary>
	static ChildEvent Ans(int name, string message = null, int messageNum = 0, int money = 0, int reply = 0, int mood = 0) =>
		new ChildEvent { nameNum = name, message = message, messageNum = messageNum, money = money, answer = reply != 0 ? "reply" : "", answerNum = reply, minusMoodPercent = mood };
	/// <summary>
	/// Takes a ready string as the name instead of a localization number.
	/// </summary>
	static ChildEvent Named(string name, string message, int messageNum = 0) => new ChildEvent { name = name, message = message, messageNum = messageNum };
	static MainEvent Ev(int name, int text, params ChildEvent[] answers) => new MainEvent { nameNum = name, textNum = text, answer = answers };
	/// <summary>
	/// Same arguments as Ev, but builds the conditional record that EventsCont.events holds.
	/// </summary>
	static MainEventWithConditions Day(int name, int text, params ChildEvent[] answers) => new MainEventWithConditions { nameNum = name, textNum = text, answer = answers };
	/// <summary>
	/// The events argument becomes eventsNum.
	/// </summary>
	static Action Menu(int name, string message = null, int messageNum = 0, int events = 0, GameObject controller = null) =>
		new Action { nameNum = name, message = message, messageNum = messageNum, eventsNum = events, controller = controller };
	/// <summary>
	/// The texture is named by the tex string. The pillow item names match the names in
	/// c.pillowTex.
	/// </summary>
	static ShopItem Item(int name, int price, string tex) => new ShopItem { nameNum = name, price = price, tex = Tex(tex) };

	static void Loading()
	{
		// One language entry, English, mapped from SystemLanguage.English with font scale 1.
		var loc = Obj("Localization");
		Add<Localization>(loc).langs = new[] { new Language { name = "English", langs = new[] { SystemLanguage.English }, font = new Font { name = "font" }, fontCoof = 1 } };
		var go = Obj("Loading");
		// The Loading component gets a TextMesh on its own object and a list of three save names.
		var l = Add<Loading>(go);
		l.lText = Add<TextMesh>(go);
		l.saves = new[] { "pl", "date", "assembly-info" };
	}

	static void Room()
	{
		Add<TimeCont>(Obj("Time"));

		var purchaser = Add<Purchaser>(Obj("Purchaser"));
		// The three arrays are parallel, ten entries each, read by index i. All three must keep
		// the same length, or donate[i] or menu[i] runs past the end.
		string[] ids = { "pills3", "pills10", "money15000", "money50000", "revive", "cat", "money2000", "infrevive", "money5000", "clothes" };
		int[] donate = { 2, 3, 4, 5, 7, 6, 10, 8, 11, 12 };
		Vector2[] menu = { new Vector2(4, 0), new Vector2(4, 1), new Vector2(5, 3), new Vector2(5, 4), new Vector2(9, 0), new Vector2(7, 0), new Vector2(5, 1), new Vector2(9, 1), new Vector2(5, 2), Vector2.zero };
		// Indices 5, 7 and 9 are NonConsumable and all others Consumable. Only index 8 gets prNum
		// 6; the rest get -1. Example: i = 5 gives the id ending "cat", donateNum 6 and menuNum
		// (7, 0).
		purchaser.products = ids.Select((id, i) => new Purchaser.ProductClass { id = "com.example.yls." + id, type = i == 5 || i == 7 || i == 9 ? ProductType.NonConsumable : ProductType.Consumable, donateNum = donate[i], menuNum = menu[i], prNum = i == 8 ? 6 : -1 }).ToArray();

		// the controller: Cont, EventsCont and Logs on one object
		var ctrl = Obj("Controller");
		// Cont, EventsCont and Logs share the controller object. Logs and EventsCont are pointed
		// at this Cont just below.
		var c = Add<Cont>(ctrl);
		var ev = Add<EventsCont>(ctrl);
		var logs = Add<Logs>(ctrl);
		logs.c = c;
		// Ten empty Error slots.
		logs.errors = new Error[10];
		ev.c = c;
		c.a = Add<AudioSource>(ctrl);
		c.cTime = -1;
		c.helpText = new[] { "", "", "" };
		// Three state slots, the same count as the three entries of p.states.
		c.data = new GameData { states = new float[3] };
		c.skin = new GUISkin { name = "skin" };
		c.skinTr = new GUISkin { name = "skinTr" };
		// Twenty textures read by position, from "bar" at 0 to "connectorEnd" at 19. Removing a
		// name, even an "unused" one, shifts every later index.
		c.guiTex = new[] { "bar", "arrowLeft", "arrowRight", "fastChange", "fastChange2", "submenu", "question", "parcel", "unused", "knock", "loan", "windowDay", "windowSnow", "unused", "frame", "cash", "speed", "sync", "connector", "connectorEnd" }.Select(Tex).ToArray();
		c.orientations = new[] { ScreenOrientation.AutoRotation, ScreenOrientation.Portrait, ScreenOrientation.LandscapeLeft };
		c.defaultOption = new[] { Ans(81, "Back") };

		var room = Obj("Room").transform;
		var sun = Add<Light>(Obj("Sun", room, 0, 5, -3));
		var moon = Add<Light>(Obj("Moon", room, 0, 5, -3));
		// Day has hours (10, 15) and Night has zero hours; each has its own light, sky object and
		// window material.
		c.times = new[]
		{
			new Times { name = "Day", lights = new[] { sun }, intensity = new[] { new Vector2(0.4f, 1) }, hours = new Vector2(10, 15), dirLight = new Color(1, 1, 1), objs = new[] { Obj("DaySky", room) }, winMaterial = new Material { name = "windowDay" }, guiColor = Color.white },
			new Times { name = "Night", lights = new[] { moon }, intensity = new[] { new Vector2(0.1f, 0.3f) }, hours = Vector2.zero, dirLight = new Color(0.3f, 0.3f, 0.4f), objs = new[] { Obj("NightSky", room) }, winMaterial = new Material { name = "windowNight" }, guiColor = new Color(0.8f, 0.8f, 0.9f) },
		};
		c.highLevelGraphics = new[] { Obj("Reflections", room) };
		c.otherLevelGraphics = new[] { Obj("SimpleShadows", room) };
		c.windowRenderer = Add<MeshRenderer>(Obj("Glass", room, 0, 2.2f, -2.9f));
		// Clouds and the thunderstorm start inactive. The storm object is also the obj of the
		// Thunderstorm weather entry below.
		c.cloud = Add<MeshRenderer>(Off(Obj("Clouds", room, 0, 2.2f, -2.8f)));
		var storm = Off(Obj("Thunderstorm", room, 0, 2.2f, -2.8f));
		// Lightning is a child of the inactive storm, so it stays hidden until the storm is
		// activated.
		Add<Thunderstorm>(storm).r = Add<MeshRenderer>(Obj("Lightning", storm.transform));
		// Four weather kinds, each with a day and a night texture in that order.
		c.weather = new[]
		{
			new Weather { name = "Clouds", altName = "Overcast", tex = new[] { Tex("cloudsDay"), Tex("cloudsNight") }, aChannel = 0.6f, lightCoof = 0.8f, dirMinus = 0.1f, speed = new Vector2(0.01f, 0) },
			new Weather { name = "Rain", altName = "Drizzle", tex = new[] { Tex("rainDay"), Tex("rainNight") }, aChannel = 0.8f, lightCoof = 0.6f, dirMinus = 0.2f, speed = new Vector2(0.02f, 0) },
			new Weather { name = "Snow", altName = "Sleet", tex = new[] { Tex("snowDay"), Tex("snowNight") }, aChannel = 0.7f, lightCoof = 0.8f, dirMinus = 0.1f, speed = new Vector2(0.005f, -0.01f) },
			new Weather { name = "Thunderstorm", altName = "Storm", tex = new[] { Tex("stormDay"), Tex("stormNight") }, aChannel = 0.9f, lightCoof = 0.5f, dirMinus = 0.3f, speed = new Vector2(0.03f, 0), obj = storm },
		};
		c.nightVision = Add<NightVision>(ctrl);
		// The night-vision effect and its light are both switched off at start.
		c.nightVision.GetComponent<NightVision>().enabled = false;
		c.nightVisionLight = Add<Light>(Obj("NightVisionLight", room, 0, 3, -5));
		c.nightVisionLight.enabled = false;

		// the person
		var pg = Obj("Player", null, 0, 0.97f, -5.5f, "Player");
		Box(pg, 0.8f, 2, 0.8f);
		// Gravity is off, so the body stays at the y it is placed at.
		Add<Rigidbody>(pg).useGravity = false;
		var idle = Clip("idle"); var walk = Clip("walk"); var sit = Clip("sit"); var type = Clip("type"); var net = Clip("internet");
		var eating = Clip("eat"); var sleep = Clip("sleep"); var dead = Clip("dead");
		var play = Clip("play"); var caress = Clip("caress"); var pick = Clip("pickUp");
		var p = Add<Player>(pg);
		// The same clip objects are stored in p.a and in playerSettings below, so a setting's clip
		// is the one registered on the Animation.
		p.a = Anim(pg, idle, walk, sit, type, net, eating, sleep, dead, play, caress, pick);
		p.c = c;
		c.player = p;
		// The pos values run 0 to 3, as many as the four poses built below. The PC setting lists
		// four clips, the Cat setting four.
		p.playerSettings = new[]
		{
			new PlayerSetting { name = "Idle", anim = new[] { idle }, pos = 0, guiCurrect = new Vector2(0, 2) },
			new PlayerSetting { name = "Walk", anim = new[] { walk }, pos = 0, guiCurrect = new Vector2(0, 2) },
			new PlayerSetting { name = "PC", anim = new[] { sit, type, net, eating }, pos = 1, staticPos = new Vector3(-2.6f, 0.97f, -5.2f), minDist = 0.1f, guiCurrect = new Vector2(1.5f, 0.75f) },
			new PlayerSetting { name = "Bed", anim = new[] { sleep }, pos = 2, staticPos = new Vector3(3, 0.97f, -4.5f), minDist = 0.1f, guiCurrect = new Vector2(-1.5f, 2), coofGShift = -1 },
			new PlayerSetting { name = "Dead", anim = new[] { dead }, pos = 3, guiCurrect = new Vector2(0, 1) },
			new PlayerSetting { name = "Cat", anim = new[] { idle, play, caress, pick }, pos = 0, guiCurrect = new Vector2(0, 2) },
		};
		// Each current is limitDays × 57600; for Food, 3 × 57600 = 172800.
		p.states = new[]
		{
			new PlayerState { name = "Food", nameNum = 14, limitDays = 3, current = 172800, coof = 1, tex = Tex("food") },
			new PlayerState { name = "Sleep", nameNum = 15, limitDays = 2, current = 115200, coof = 1, tex = Tex("sleep") },
			new PlayerState { name = "Mood", nameNum = 16, limitDays = 4, current = 230400, coof = 1, tex = Tex("mood") },
		};
		string[] poses = { "Stand", "Sit", "Lie", "Lying" };
		// Each pose is a child of the player and only index 0, "Stand", starts active. Each pose
		// has one Body sprite renderer and six clothes sprites named pose + "Clothes" + k, such as
		// "SitClothes2". That matches the six c.clothes entries.
		p.pos = poses.Select((n, i) =>
		{
			var o = Obj(n, pg.transform, 0, 0.97f, -5.5f);
			o.SetActive(i == 0);
			return new PlayerPos { name = n, @object = o, sprites = new[] { Add<SpriteRenderer>(Obj("Body", o.transform)) }, clothes = Enumerable.Range(0, 6).Select(k => new Clothes { name = "clothes" + k, tex = new[] { Spr(n + "Clothes" + k) } }).ToArray() };
		}).ToArray();
		p.arm = new[] { Obj("ArmLeft", pg.transform), Obj("ArmRight", pg.transform) };
		p.eatSprite = Add<SpriteRenderer>(Obj("EatSprite", pg.transform));
		p.spice = Spr("spice");
		// Starts inactive as a child of the player and gets a renderer.
		c.pillowArm = Off(Obj("PillowInArms", pg.transform));
		Add<MeshRenderer>(c.pillowArm);
		Add<PlayerTitle>(Obj("NameTag", pg.transform, 0, 3, -5.5f)).player = pg.transform;

		// the floor and the window
		var floor = Obj("Floor", room, 0, 0, -5, "Click");
		Box(floor, 9, 0.2f, 4);
		Click(floor, c).plane = true;
		var wg = Obj("Window", room, 0, 2.2f, -3, "Click");
		Box(wg, 2, 1.5f, 0.2f);
		var w = Add<window>(wg);
		w.c = c;
		w.curtain = Obj("Curtain", wg.transform, 0, 2.2f, -3.05f).transform;
		w.closeWindowColor = new Color(0.6f, 0.6f, 0.6f);
		// The window's ClickObject is stored on the window component and does not walk the player
		// there (go false).
		w.co = Click(wg, c, 0, false);

		// the computer table: PC, meals, desk lamp, spice
		var pcg = Obj("Computer", room, -3, 1, -4.5f, "Click");
		Box(pcg, 1.5f, 1, 1);
		var pc = Add<PC>(pcg);
		c.pc = pc;
		pc.c = c;
		pc.upgradeCoof = new[] { 0.5f, 0.4f, 0.25f };
		pc.objs = new GameObject[4];
		pc.anim = new Animation[4];
		pc.ss = new slideshow[4];
		for (int i = 0; i < 4; i++)
		{
			pc.objs[i] = Obj("PC" + i, pcg.transform, -3, 1.3f, -4.3f);
			Add<MeshRenderer>(pc.objs[i]);
			pc.anim[i] = Anim(pc.objs[i], Clip("startPC"), Clip("endPC"));
			var screen = Obj("Screen", pc.objs[i].transform, -3, 1.3f, -4.35f);
			pc.ss[i] = Add<slideshow>(screen);
			pc.ss[i].mat = Add<MeshRenderer>(screen).material;
			pc.ss[i].enabled = false;
		}
		// Four desktop textures, one per PC model.
		pc.win = new[] { Tex("desktop0"), Tex("desktop1"), Tex("desktop2"), Tex("desktop3") };
		pc.code = new[] { Tex("code1"), Tex("code2") };
		pc.internet = new[] { Tex("site1"), Tex("site2") };
		pc.games = new[] { Tex("game1"), Tex("game2") };
		pc.shop = new[] { Tex("shopScreen"), Tex("priceTag"), Tex("shopMenu"), Tex("scroll") };
		pc.blank = Tex("blank");
		pc.skin = new GUISkin { name = "shopSkin" };
		pc.pcLight = Add<Light>(Obj("ScreenLight", pcg.transform));
		pc.pcLight.enabled = false;
		// Seven shop categories. The aquarium's eventNum 2 is the position in c.actionEvents of
		// the event answering BuyAquarium. The cat's eventNum 7 is the position of the event
		// answering BuyProduct with 5, and products[5] has the id ending "cat".
		pc.item = new[]
		{
			new MainItem { nameNum = 118, tex = Tex("pillows"), leadTime = 172800, item = new[] { Item(142, 150, "pillowFeather"), Item(143, 300, "pillowOrtho"), Item(144, 600, "pillowSilk") } },
			new MainItem { nameNum = 119, tex = Tex("posters"), leadTime = 86400, item = new[] { Item(145, 100, "posterSunset"), Item(146, 120, "posterMountains"), Item(147, 150, "posterCity") } },
			new MainItem { nameNum = 120, tex = Tex("computers"), leadTime = 259200, item = new[] { Item(150, 1000, "pcOffice"), Item(151, 3000, "pcGaming"), Item(152, 5000, "pcLaptop") } },
			new MainItem { nameNum = 121, tex = Tex("figures"), leadTime = 86400, item = new[] { Item(153, 0, "figureRobot"), Item(154, 80, "figureCat"), Item(155, 120, "figureRocket") } },
			new MainItem { nameNum = 122, tex = Tex("aquarium"), price = 700, eventNum = 2, leadTime = 172800, item = new[] { new ShopItem { nameNum = 156, aboutNum = 157, price = 700, tex = Tex("aquarium") } } },
			new MainItem { nameNum = 123, tex = Tex("clothes"), message = "Clothes" },
			new MainItem { nameNum = 127, tex = Tex("cat"), eventNum = 7 },
		};
		pc.cheat = new[] { Menu(309, "MoneyCheat"), Menu(316, "ChangeDay"), Menu(317, "PlusDayCheat"), Menu(318, "Kill") };
		// Cheat names are looked up once, here.
		foreach (var a in pc.cheat) a.name = T(a.nameNum);
		// Five meals, where meal i gets nameNum 41 + i, aboutNum 46 + i and EatOrder with
		// messageNum i. Meal 2 gives 43, 48 and EatOrder 2.
		var meals = Enumerable.Range(0, 5).Select(i => new ObjectAction { nameNum = 41 + i, aboutNum = 46 + i, controller = ctrl, message = "EatOrder", messageNum = i, disableAction = false }).ToArray();
		// Five main actions. The first has three children, so it opens a submenu. The meal submenu
		// is copied from the meal list by hand, and the entry at index 4 is the LampTurn action
		// that deskLamp.actionNum points to.
		pc.co = Click(pcg, c, 2, true,
			Main(4, null, null, -1, null, 0, true,
				Child(5, pg, "Shop"), Child(6, pg, "Internet", -1, "Internet", 2), Child(7, pg, "Games", -1, "Games", 4)),
			Main(8, pg, "Work", -1, "Work", 1),
			new MainActions { nameNum = 9, controller = ctrl, message = "EatSelect", messageNum = 0, disableAction = false, nextSelect = 1, actions = meals.Select(m => new ChildAction { nameNum = m.nameNum, aboutNum = m.aboutNum, controller = ctrl, message = m.message, messageNum = m.messageNum, disableAction = false }).ToArray() },
			Main(10, ctrl, "UseSpice"),
			Main(11, null, null, -1, "LampTurn", 0, false));
		pc.co.nootropNum = 2;
		pc.co.objNameNum = 338;
		// The desk lamp shares the PC's ClickObject and uses save slot 1; the bed lamp uses slot
		// 0.
		var deskLamp = Add<lamp>(pcg);
		deskLamp.co = pc.co;
		deskLamp.actionNum = 4;
		deskLamp.saveNum = 1;
		deskLamp.lv = Obj("DeskLampLight", pcg.transform);
		// One price per meal, in meal order, so meal 3 costs 80.
		c.eatPrices = new[] { 10, 25, 40, 80, 150 };
		// The five meal objects start inactive on the table, each with an eat component and a
		// collider.
		c.eatObj = Enumerable.Range(0, 5).Select(i =>
		{
			var m = Off(Obj("Meal" + i, pcg.transform, -2.6f, 1.1f, -4.6f));
			Add<SpriteRenderer>(m).sprite = Spr("meal" + i);
			Add<eat>(m);
			Box(m, 0.4f, 0.3f, 0.4f);
			return m;
		}).ToArray();
		c.eatBag = Off(Obj("FoodBag", pcg.transform, -2.4f, 1.1f, -4.6f));
		Add<eat>(c.eatBag);
		Box(c.eatBag, 0.4f, 0.4f, 0.4f);

		// bed, pillows and the bed lamp
		var bedg = Obj("Bed", room, 3, 0.5f, -4, "Click");
		Box(bedg, 2, 1, 2.5f);
		// Three actions: a pillow submenu (rotate, remove), Sleep and LampTurn.
		var bco = Click(bedg, c, 3, true,
			Main(12, null, null, -1, null, 0, false, Child(31, ctrl, "PillowRotate"), Child(32, ctrl, "PillowRemove")),
			Main(13, pg, "Sleep", -1, null, 3),
			Main(11, null, null, -1, "LampTurn", 0, false));
		bco.objNameNum = 339;
		var b = Add<bed>(bedg);
		b.co = bco;
		c.bed = b;
		var bedLamp = Add<lamp>(bedg);
		bedLamp.co = bco;
		bedLamp.saveNum = 0;
		bedLamp.lv = Obj("BedLampLight", bedg.transform);
		// The first pillow sits on the bed and the other two at the shelf.
		c.pillows = new[] { Obj("BedPillow", bedg.transform, 3.5f, 0.9f, -4), Obj("SparePillow1", room, 3.5f, 1.4f, -3.4f), Obj("SparePillow2", room, 3.5f, 1.7f, -3.4f) };
		foreach (var pl in c.pillows) Add<MeshRenderer>(pl);
		// Entries k and k + 3 name the same pillow kind, the second with "Back".
		c.pillowTex = new[] { "pillowFeather", "pillowOrtho", "pillowSilk", "pillowFeatherBack", "pillowOrthoBack", "pillowSilkBack" }.Select(Tex).ToArray();
		// One factor per pillow kind, in the same order as the textures.
		c.pillowCoof = new[] { 1.5f, 2, 3 };
		var shelf = Obj("PillowShelf", room, 3.5f, 1.5f, -3.4f, "Click");
		Box(shelf, 0.8f, 0.8f, 0.5f);
		var pgr = Add<PillowsGroup>(shelf);
		pgr.co = Click(shelf, c, 0, false);
		// The shelf's ClickObject starts disabled. Its objNameNum equals the nameNum of the pillow
		// shop category.
		pgr.co.enabled = false;
		pgr.co.objNameNum = 118;
		pgr.targetGUI = Obj("PillowMenu", shelf.transform, 2.5f, 2.5f, -3.4f).transform;
		// Reset runs last, after co and targetGUI are set.
		pgr.Reset();

		// door, ceiling lamp, clock
		var dg = Obj("Door", room, 4.2f, 1, -6.5f, "Click");
		Box(dg, 0.3f, 2, 1.2f);
		var door = Add<Door>(dg);
		// Both door clips last half a second.
		door.a = Anim(dg, Clip("open", 0.5f), Clip("close", 0.5f));
		// The player walks to this point instead of the door's own position.
		Click(dg, c).customTarget = new Vector3(3.5f, 0.97f, -6.5f);
		c.door = door;
		var lg = Obj("Lamp", room, 0, 3.5f, -5, "Click");
		Box(lg, 0.6f, 0.6f, 0.6f);
		var lt = Add<lampTurn>(lg);
		lt.lightObj = Obj("LampLight", lg.transform);
		lt.lampMesh = Obj("LampOn", lg.transform);
		// The ceiling lamp can be clicked but does not walk the player there.
		Click(lg, c, 0, false);
		Add<AnimLamp>(lg).anim = Anim(lg, Clip("hitLamp", 2), Clip("lamp"));
		c.lTurn = lt;
		var cg = Obj("Clock", room, -1.5f, 2.5f, -3);
		Box(cg, 0.5f, 0.5f, 0.1f);
		Add<MeshRenderer>(cg);
		var clk = Add<clock>(cg);
		// Hands in order: hour, minute, second.
		clk.obj = new[] { Obj("HourHand", cg.transform), Obj("MinuteHand", cg.transform), Obj("SecondHand", cg.transform) };
		clk.earth = Tex("earthDay");

		// decorations: posters, figures, aquarium, seasonal objects, an info board
		c.posters = Enumerable.Range(0, 3).Select(i =>
		{
			var o = Obj("Poster" + i, room, -2 + i * 2, 2.4f, -3);
			Box(o, 0.8f, 1, 0.1f);
			var po = Add<Poster>(o);
			po.num = i;
			po.r = Add<MeshRenderer>(o);
			po.lightObj = Add<SpriteRenderer>(Obj("Highlight", o.transform));
			return po;
		}).ToArray();
		// The sprite names match the textures of the figure shop items.
		c.figureSprites = new[] { Spr("figureRobot"), Spr("figureCat"), Spr("figureRocket") };
		// Three figures at x -3.8, -3.4 and -3.0, each with a camera-facing rotation turned on.
		c.figures = Enumerable.Range(0, 3).Select(i =>
		{
			var o = Obj("Figure" + i, room, -3.8f + i * 0.4f, 1.8f, -3.3f);
			var f = Add<Figure>(o);
			f.r = Add<SpriteRenderer>(o);
			f.cm = Add<CameraRotation>(o);
			f.cm.CameraRotate = true;
			return f;
		}).ToArray();
		c.aquarium = Off(Obj("Aquarium", room, -3.8f, 1.2f, -6));
		var coffee = Obj("CoffeeMachine", room, -1.6f, 1.2f, -3.5f);
		Box(coffee, 0.4f, 0.5f, 0.4f);
		// The coffee machine is an eat object with the coffee flag. It is also special object
		// index 2.
		Add<eat>(coffee).coffee = true;
		c.specialObjects = new[] { Obj("HalloweenCat", room), Obj("Wreath", room), coffee };
		var info = Obj("Calendar", room, 1.5f, 2.3f, -3);
		Box(info, 0.4f, 0.5f, 0.1f);
		var ci = Add<ClickInfo>(info);
		// Title and text are fixed strings from the time the scene was built.
		ci.title = T(222);
		ci.text = T(233);
		var bypass = Obj("TableBypass", room, -2, 1, -3.5f);
		// A 3 × 3 × 2 trigger around the table area for PlayerBypass.
		Box(bypass, 3, 3, 2, true);
		Add<PlayerBypass>(bypass);

		// clothes (the wardrobe)
		c.clothes = Enumerable.Range(0, 6).Select(i => new ClothesShop { nameNum = 158 + i, price = new[] { 0, 0, 100, 250, 500, 0 }[i], donateNum = i == 5 ? 9 : 0 }).ToArray();

		// the cat
		var catg = Off(Obj("Cat", room, 1, -1, -5.5f, "Click"));
		// The trigger box is centred 2 above the origin, so it spans 0 to 4 upward from the cat's
		// origin.
		Box(catg, 1.5f, 4, 1.5f, true).center = new Vector3(0, 2, 0);
		var ct = Add<cat>(catg);
		// These clips and the ones in playerSettings below come from separate Clip calls. They are
		// distinct objects that share names.
		ct.a = Anim(catg, Clip("walk"), Clip("sit"), Clip("lie"), Clip("play"), Clip("caress"), Clip("held"));
		ct.allSprite = new[] { Add<SpriteRenderer>(catg) };
		// Bounds from (-3, -6.5) to (3, -4.5).
		ct.posMin = new Vector2(-3, -6.5f);
		ct.posMax = new Vector2(3, -4.5f);
		ct.playerSettings = new[]
		{
			new PlayerSetting { name = "walk", anim = new[] { Clip("walk") } },
			new PlayerSetting { name = "sit", anim = new[] { Clip("sit") }, once = true },
			new PlayerSetting { name = "lie", anim = new[] { Clip("lie") }, once = true },
			new PlayerSetting { name = "play", anim = new[] { Clip("play") }, staticPos = new Vector3(-1, 0, 0) },
			new PlayerSetting { name = "caress", anim = new[] { Clip("caress") }, staticPos = new Vector3(-0.8f, 0, 0) },
			new PlayerSetting { name = "held", anim = new[] { Clip("held") }, staticPos = new Vector3(0, -1, 0) },
		};
		// Four actions; the last goes to the controller with the "Cat" message and does not
		// disable itself.
		ct.co = Click(catg, c, 0, false,
			Main(33, catg, "PlayWithPlayer"), Main(34, catg, "Caress"), Main(35, catg, "PickUp"), Main(37, ctrl, "Cat", -1, null, 0, false));
		c.catObject = ct;

		// the paper-throw mini-game
		var mg = Obj("MiniGames");
		var gc = Add<GameCont>(mg);
		gc.c = c;
		c.games = gc;
		var bing = Obj("Bin", room, -1.5f, 0.3f, -3.8f, "Click");
		Box(bing, 0.6f, 0.6f, 0.6f);
		// Clicking the bin sends TrashGame with 0 to the MiniGames object. GameCont.TrashGame then
		// starts or ends games[0] and sets arm, target and fan active only while that game is
		// current.
		var binCo = Click(bing, c, 0, true, Main(39, mg, "TrashGame", 0));
		binCo.objNameNum = 340;
		binCo.customTarget = new Vector3(-1, 0.97f, -5);
		var arm = Off(Obj("Arm", mg.transform, -3, 1.5f, -6));
		var armC = Add<Arm>(arm);
		armC.a = Anim(arm, Clip("gameArmDrop", 0.6f));
		armC.paperSpawn = Obj("PaperSpawn", arm.transform, -3, 1.5f, -6).transform;
		// The paper template is tagged "MGObject" and gets its Rigidbody, Paper and collider
		// before MakePrefab. The arm keeps the Rigidbody as its prefab reference.
		var paper = Obj("Paper", null, 0, 0, 0, "MGObject");
		armC.paperPrefab = Add<Rigidbody>(paper);
		Add<Paper>(paper).r = armC.paperPrefab;
		Box(paper, 0.2f, 0.2f, 0.2f);
		Engine.MakePrefab(paper);
		var target = Off(Obj("BinTarget", mg.transform, 1, 0.3f, -6));
		Box(target, 1.2f, 1.2f, 1.2f, true);
		Add<PaperDetect>(target);
		var fan = Off(Obj("Fan", mg.transform, 1, 1, -8));
		Anim(fan, Clip("ventilator"));
		gc.gObjs = new[] { arm, target, fan };
		// One game, "Paper", tied back to the bin's ClickObject.
		gc.games = new[] { new GameClass { name = "Paper", nameNum = 296, aboutNum = 297, speed = 2, camPos = new Vector3(-1, 2, -9), camRot = new Vector3(10, 0, 0), bo = binCo, bn = new[] { 0 } } };

		// camera and small effects
		var cam = Obj("Main Camera", null, 0, 1.5f, -12.95f, "MainCamera");
		Add<Camera>(cam);
		var cc = Add<CameraCont>(cam);
		cc.camLimit = new Vector2(-2.5f, 2.5f);
		// LayerMask from int: -1 has every bit set, so all layers; 1 is layer 0 only.
		cc.layers = new LayerMask[] { -1, 1 };
		Add<fps>(Obj("FPS")).fpss = new float[10];
		Add<BugTracker>(Obj("BugTracker")).bugNum = 1;

		// menu, events and the tutorial
		c.menuButtons = new[]
		{
			new MenuAction { nameNum = 51, nextSelect = 1, submenu = new[]
			{
				new MenuAction2 { nameNum = 55, message = "Sound" },
				new MenuAction2 { nameNum = 52, message = "Stat" },
				new MenuAction2 { nameNum = 56, message = "GetLanguages", nextSelect = 1 },
				new MenuAction2 { nameNum = 57, message = "AutoMode" },
				new MenuAction2 { nameNum = 58, nextSelect = 1, submenu = new[] { Menu(66, "Sync", 1), Menu(83, "Sync", 2), Menu(85, "Sync", 3), Menu(87, "Sync", 5) } },
				new MenuAction2 { nameNum = 59, nextSelect = 1, submenu = new[] { Menu(60, "ActivePush"), Menu(0, "ChangeGraphics"), Menu(0, "ChangeOrientation", 1), Menu(62, "SelectCity", 0, 17) } },
			} },
			new MenuAction { nameNum = 52, message = "Stat" },
			new MenuAction { nameNum = 53, nextSelect = 1, submenu = new[]
			{
				new MenuAction2 { nameNum = 88, message = "About", eventsNum = 1 },
				new MenuAction2 { nameNum = 89, message = "OpenSite", messageNum = 1 },
				new MenuAction2 { nameNum = 91, message = "OpenSite", messageNum = 2 },
				new MenuAction2 { nameNum = 113, message = "OpenSite", messageNum = 3 },
				new MenuAction2 { nameNum = 114, message = "OpenSite", messageNum = 4 },
				new MenuAction2 { nameNum = 115, message = "RestorePurchase", messageNum = 1, controller = purchaser.gameObject },
				new MenuAction2 { nameNum = 116, eventsNum = 13 },
			} },
			new MenuAction { nameNum = 54, message = "Reset" },
			new MenuAction { nameNum = 92, message = "Quit" },
			new MenuAction { nameNum = 117, message = "OpenSite", messageNum = 2 },
		};
		// Read once and reused as the name of every buy answer.
		string buy = T(129);
		// Eighteen events, each wrapped with its localized name. Other code points at these by
		// position: the aquarium and cat shop items, and the bigButton line below.
		c.actionEvents = new[]
		{
			Ev(0, 0, Ans(128, "EatYes"), Ans(133, "Back")),
			new MainEvent { nameNum = 88, text = T(335), textNewLine = true, answer = new[] { Ans(3, "Back") } },
			Ev(219, 220, Named(buy, "BuyAquarium"), Ans(81, "Back")),
			Ev(177, 179, Ans(182, "Coffee"), Ans(336, "EventStart", 4), Ans(81, "Back")),
			Ev(336, 337, Named(buy, "BuyProduct", 0), Named(buy, "BuyProduct", 1), Named(T(82), "UseNootrop"), Ans(81, "Back")),
			Ev(189, 190, Named(T(188), "Coffee"), Named(buy, "BuyProduct", 6), Named(buy, "BuyProduct", 8), Named(buy, "BuyProduct", 2), Named(buy, "BuyProduct", 3), Ans(81, "Back")),
			Ev(53, 224, Ans(3, "Back")),
			Ev(127, 0, Named(buy, "BuyProduct", 5), Ans(81, "Back")),
			Ev(195, 0, Ans(166, "Revil"), Ans(92, "Quit")),
			Ev(196, 197, Named(buy, "BuyProduct", 4), Named(buy, "BuyProduct", 7), Named(T(82), "RevilWithNootrop")),
			Ev(191, 194, Ans(189, "EventStart", 5), Ans(81, "Back")),
			Ev(207, 210, Ans(3, "Back")),
			Ev(53, 224, Ans(3, "Back")),
			Ev(221, 0, Ans(3, "Back")),
			Ev(212, 0, Ans(3, "Back")),
			Ev(213, 214, Ans(3, "Back")),
			Ev(215, 0, Named(T(312), "UpgradePC"), Ans(81, "Back")),
			Ev(217, 0, Ans(3, "SetCity"), Ans(81, "Back")),
		}.Select(e => new ActionEvents { name = T(e.nameNum), @event = e }).ToArray();
		// These are the three entries that offer more than one BuyProduct answer.
		c.actionEvents[4].@event.bigButton = c.actionEvents[5].@event.bigButton = c.actionEvents[9].@event.bigButton = true;
		// Two tutorial steps; only the first puts its text on a new line.
		c.tutorial = new[] { Ev(168, 169, Ans(226, "Tutorial")), Ev(170, 171, Ans(141, "TutorialEnd")) };
		c.tutorial[0].textNewLine = true;

		// Loan 1 lends 100 and loan 2 lends 500, the same amounts as the LoanYes answers and the
		// minMoney of events 0 and 1.
		ev.loans = new[] { new LoanOption { num = 1, t = 86400, money = 100, win = 150, coof = 80 }, new LoanOption { num = 2, t = 259200, money = 500, win = 900, coof = 60 } };
		// Sixteen day events. Each EndEvent answer passes its own event's index as messageNum;
		// events[2] answers EndEvent 2 with money 50, reply 293 and mood -15.
		ev.events = new[]
		{
			Day(229, 231, Ans(134, "LoanYes", 0, 100, 325), Ans(135, "LoanNo", 0, 0, 326)),
			Day(229, 232, Ans(134, "LoanYes", 1, 500, 325), Ans(135, "LoanNo", 1, 0, 326)),
			Day(289, 290, Ans(128, "EndEvent", 2, 50, 293, -15), Ans(133, "EndEvent", 2, 0, 240)),
			Day(242, 243, Ans(244, "OpenWindow"), Ans(139, "EndEvent", 3, 0, 240)),
			Day(235, 237, Ans(238, "EndEvent", 4, 30, 239, -10), Ans(321, "EndEvent", 4, 0, 240)),
			Day(245, 246, Ans(247, "EndEvent", 5, -100, 248), Ans(133, "EndEvent", 5, 0, 240)),
			Day(249, 250, Ans(136, "Spice", 0, 0, 251), Ans(133, "EndEvent", 6, 0, 240)),
			Day(252, 253, Ans(254, "EndEvent", 7, -50, 327)),
			Day(255, 256, Ans(136, "RollGift", 0, 0, 258)),
			Day(275, 279, Ans(281, "EndEvent", 9, 10, 282, -10), Ans(133, "EndEvent", 9, 0, 240)),
			Day(261, 262, Ans(3, "EndEvent", 10, 0, 328, 10)),
			Day(298, 319, Ans(3, "EndEvent", 11, 0, 329)),
			Day(222, 330, Ans(3, "EndEvent", 12, 0, 331)),
			Day(283, 284, Ans(129, "CoffeeShop", 0, 200, 285), Ans(133, "EndEvent", 13, 0, 240)),
			Day(332, 333, Ans(3, "EndEvent", 14, 0, 334, -5)),
			Day(286, 287, Ans(136, "Candy", 0, 0, 288)),
		};
		// each event happens once a cycle
		for (int i = 0; i < ev.events.Length; i++) ev.events[i].previousEventCheck = new[] { new Vector3(i, 1, 0) };
		// These seven events are marked with the door flag.
		foreach (int i in new[] { 0, 1, 5, 6, 8, 13, 15 }) ev.events[i].door = true;
		ev.events[0].loan = ev.events[1].loan = true;
		ev.events[0].minMoney = 100;
		ev.events[1].minMoney = 500;
		// Events 1 and 2 replace their single check with two: their own entry and one about event
		// 0.
		ev.events[1].previousEventCheck = new[] { new Vector3(1, 1, 0), new Vector3(0, 1, 1) };
		ev.events[2].previousEventCheck = new[] { new Vector3(2, 1, 0), new Vector3(0, 1, 1) };
		// Four events get extra condition numbers 1 to 4.
		ev.events[3].additionCondition = 1;
		ev.events[8].additionCondition = 2;
		ev.events[6].additionCondition = 3;
		ev.events[13].additionCondition = 4;
		// The minMoney of events 13, 9 and 4 equals the money in their first answer: 200, 10 and
		// 30.
		ev.events[13].minMoney = 200;
		ev.events[9].minMoney = 10;
		ev.events[4].minMoney = 30;
		ev.events[4].minAllTime = 3600;
		// Only event 14 has a time limit, (15, 20).
		ev.events[14].timeLimit = new Vector2(15, 20);
	}
}
