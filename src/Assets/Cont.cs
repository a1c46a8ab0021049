/*
 * Runs the room scene's game session. It holds the loaded save in `data`, restores it from
 * PlayerPrefs JSON in Start, runs its timers every frame in Update, draws the immediate-mode
 * interface in OnGUI, and writes it back through Save when the app is paused, quit or disabled.
 * The static `use` reference is set in Start and is how other components reach this instance. The
 * helpText array is the shared modal state: a non-empty helpText[0] opens the centre window,
 * Update then hides the regular interface, OnGUI draws the title, body and helpTextOption buttons,
 * and ResetText clears it. Money moves through Purchase, weather, account sync and local
 * notifications run as coroutines and web requests from here.
 */
using UnityEngine;	
using System;
using Assets.SimpleAndroidNotifications;
using System.Collections;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

[System.Serializable]
public class Cont : MonoBehaviour {
	/// <summary>
	/// Groups of lights, objects, materials and colours per time of day: index 0 is picked for
	/// daylight hours in Start and index 1 otherwise, and SetTime switches between them.
	/// </summary>
	public Times[] times;
	public MenuAction[] menuButtons;
	public ActionEvents[] actionEvents;
	public GameData data;//Игровые переменные
	public Player player;
	public GameObject[] highLevelGraphics;
	public GameObject[] otherLevelGraphics;
	public Weather[] weather;
	[System.NonSerialized]
	static public Cont use;
	private bool save;//Статус сохранения переменных на диск
	public Renderer windowRenderer;
	public Renderer cloud;
	/// <summary>
	/// A value of -1 makes Start derive day or night from the clock; any other value is applied as
	/// is by SetTime.
	/// </summary>
	public int cTime;
	/// <summary>
	/// Cached weather name and the hour it was fetched, stored as JSON under the "weather" key by
	/// SaveWeather.
	/// </summary>
	public CurrentWeather cWeather;
	public bool guiStat = false; //Статус интерфейса
	/// <summary>
	/// Only the alpha is animated, by GUIStat, at 5 units per second.
	/// </summary>
	public Color guiColor = new Color(1, 1, 1, 0);
	/// <summary>
	/// Tint multiplied into GUI colours and menu text; Update recomputes it every frame from time
	/// of day, lamp and night vision.
	/// </summary>
	public Color currectColor;
	/// <summary>
	/// Screen anchor computed by GUICurrent; the order, food, loan and door icons in OnGUI are
	/// stacked down from it.
	/// </summary>
	public Vector2 cCurrect;
	public int customGUI = 0;
	[System.NonSerialized]
	static public float guiX = 0f;
	public GUISkin skin;//Кастомный скин для всех кнопок, разделен на две разные
	public GUISkin skinTr;
	public string[] helpText;
	private string cActionName;
	private string cActionAbout;
	public GUIStyle TextStyle = new GUIStyle();
	public Poster[] posters;
	/// <summary>
	/// -1 means poster placement is inactive; otherwise the poster index being hung.
	/// </summary>
	public int cPoster = -1;
	/// <summary>
	/// Slot the player picked for the poster; -1 until PosterClick runs.
	/// </summary>
	private int cPosterPlace = -1;
	/// <summary>
	/// Slot that already showed the chosen poster when placement began, found in Posters; enables
	/// the remove button.
	/// </summary>
	private int oldPosterPlace = -1;
	/// <summary>
	/// -1 means figure placement is inactive; cFigurePlace is the slot currently previewing it.
	/// </summary>
	public int cFigure = -1;
	private int cFigurePlace = -1;
	public Figure[] figures;
	public Sprite[] figureSprites;
	public ClothesShop[] clothes;
	/// <summary>
	/// -1 means the wardrobe is closed; otherwise the index into clothes being previewed.
	/// </summary>
	public int cClothes = -1;
	public GameCont games;
	public Door door;
	public lampTurn lTurn;
	public PC pc;
	public bed bed;
	public AudioSource a;
	public cat catObject;
	public GameObject aquarium;
	public int[] eatPrices;
	public GameObject[] eatObj;
	public GameObject eatBag;
	public Texture[] pillowTex;
	public GameObject[] pillows;
	public GameObject pillowArm;
	public float[] pillowCoof;
	public Component nightVision;
	public Light nightVisionLight;	
	public Texture[] guiTex;
	public bool sleepStat = false;
	private bool nvStat = false;
	public bool menu = false;
	public bool shop = false;
	public bool loaded = false;
	private bool ignorePause = false;
	public GameObject[] specialObjects;
	private int submenu = -1;
	private int submenu2 = -1;
	public bool bigOptionButton = false;
	public bool blockButton = false;
	public MainEvent[] tutorial;
	public string testSave;
	public ChildEvent[] defaultOption;
	private ChildEvent[] helpTextOption;
	public ScreenOrientation[] orientations;
	private bool buttonClick = false;
	private bool cSave = false;
	/// <summary>
	/// Money still to be moved by ContinuePurchase: positive means still to be deducted, negative
	/// still to be added. Save subtracts whatever remains so an unfinished animation does not lose
	/// the change.
	/// </summary>
	private int cPurchase = 0;
	/// <summary>
	/// Running shop order with the smallest remaining timer, picked each frame in Update and reset
	/// by DoorOpen after delivery.
	/// </summary>
	private Item cOrder = new Item();
	private bool snowStat = false;
	/// <summary>
	/// Knock oscillation between 0 and 0.1, used to shake both the door and its icon.
	/// </summary>
	private float knockPingPong = 0;
	/// <summary>
	/// Set when Loan resolves an expired loan so the outcome is decided only once; DoorOpen clears
	/// it after paying out.
	/// </summary>
	private bool loanEnd = false;
	/// <summary>
	/// x is the target height of the centre window and y its animated current height; text and
	/// buttons are drawn only once they are equal.
	/// </summary>
	private Vector2 windowY = Vector2.zero;
	/// <summary>
	/// Current tutorial step, -1 when no tutorial runs; Tutorial increments it before starting the
	/// step.
	/// </summary>
	private int tutorialNum = -1;
	/// <summary>
	/// Text field shown in the centre window: 1 player name, 2 cat name, 3 to 5 account fields, 6
	/// city, 0 none.
	/// </summary>
	private int selectName = 0;
	/// <summary>
	/// Row count fed to GetWindowSize; values below 4 still give a 4-row window.
	/// </summary>
	private int windowSize = 4;
	private Texture cTex;
	private string[] allLang;
	private float fontCoof = 1;
	private bool backButton = false;
	private bool backStat;
	private bool push;
	private int levelGraphics;
	/// <summary>
	/// Index into orientations; 0 is labelled as auto rotation on the settings button.
	/// </summary>
	private int cOrient;
	private int deadReason = 0;
	private WWW www;
	/// <summary>
	/// Account fields: [0] login, [1] password, [2] last server reply from a sync, [3] new password
	/// for a change; persisted ';'-joined under "sync".
	/// </summary>
	private string[] syncLog;
	private string server = "http://game.example/simulator/"; //Сервер синхронизации
	/// <summary>
	/// Guards Sync(0) so only one upload is in flight at a time.
	/// </summary>
	private bool csync;
	private bool syncError;
	/// <summary>
	/// Seconds since the current door event began; Save discards a door event younger than one
	/// second.
	/// </summary>
	private float doorTimer = 0;
	private Color[] colors = new Color[]{Color.white, Color.green, new Color(1, 0.38f, 0.38f)}; //Цвета кнопок меню Обычный, Активны (настройки, эвенты, помощь), Отключен/Ошибка
	private string space = " ";
	private Vector2 cloudOffset = new Vector2(0,0);
	private Vector2 cLightCoof;
	private string city;

	/// <summary>
	/// Runs as a coroutine: everything before the WaitForEndOfFrame happens on the first frame
	/// (graphics, orientation, time of day, save restore, offline timers), and the font, music,
	/// daily gift and weather load come after it.
	/// </summary>
	public IEnumerator Start () {
		Caching.CleanCache ();
		// Assigned before anything else because methods called below, and other components, go
		// through Cont.use.
		use = this;
		Application.targetFrameRate = 60; //Ограничительный кадров
		AdInitialize (); //Предварительная инициализация рекламного плагина
		SetOption (null);
		if (PlayerPrefs.HasKey ("levelGraphics")) {
			levelGraphics = PlayerPrefs.GetInt ("levelGraphics");
		} else {
			levelGraphics = 1;
		};
		SetGraphics ();
		GraphicsButtonText ();
		cOrient = PlayerPrefs.GetInt ("orientation");
		// A zero step applies the stored index without writing it back; only positive steps
		// persist the orientation.
		ChangeOrientation (0);
		if (TimeCont.use != null && TimeCont.use.time != null) { //Временное время
			// Day numbers up to 59 or from 335 pick the snow window texture and set snowStat.
			if (TimeCont.use.time.DayOfYear <= 59 || TimeCont.use.time.DayOfYear >= 335) {//Установка начального текстуры окна
				times [0].winMaterial.SetTexture ("_MainTex", guiTex [12]);
				snowStat = true;
			} else {
				times [0].winMaterial.SetTexture ("_MainTex", guiTex [11]);
			};
			if (cTime == -1) {//Установка времени
				// Estimates dawn and dusk as hour/minute pairs from the base hours in times[0].
				// Example for day 100 with base hours 8 and 18: dawn minutes 0+110=110, doubled to
				// 220, negated to -220, then borrowed into hours to give 4:20; dusk minutes
				// 110+15=125, doubled to 250, carried to give 22:10.
				var hours = new Vector2[]{ new Vector2 (times [0].hours.x,0), new Vector2 (times [0].hours.y,0)};//Определение начального времени суток через разницу времени
				for (int i=0; i<hours.Length; i++) { //Високосные года и смещение сроков
					if (TimeCont.use.time.DayOfYear < 173) {
						hours [i].y += (TimeCont.use.time.DayOfYear + 10);
					} else if (TimeCont.use.time.DayOfYear < 356) {
						hours [i].y += (356 - TimeCont.use.time.DayOfYear);
					} else {
						hours [i].y += (TimeCont.use.time.DayOfYear - 356);
					};
					if (i == 1) {
						hours [i].y += 15;
					};
					hours [i].y *= 2;
					if (i == 0) {
						hours [i].y *= -1;
					};
					while (hours [i].y >= 60) {
						hours [i].x++;
						hours [i].y -= 60;
					}
					while (hours [i].y < 0) {
						hours [i].y += 60;
						hours [i].x--;
					};
					Debug.Log (hours [i].x + ":" + hours [i].y);
				};
				// Day (0) is chosen only when the current hour lies between the two estimates and,
				// in the boundary hours, the minute is past dawn and not past dusk; every other
				// case selects night (1).
				if (hours [0].x <= TimeCont.use.time.Hour && hours [1].x >= TimeCont.use.time.Hour) {//Если время совпадает
					if (!(hours[0].x == TimeCont.use.time.Hour && hours[0].y > TimeCont.use.time.Minute)) { //Если день
						if (!(hours[1].x == TimeCont.use.time.Hour && hours[1].y < TimeCont.use.time.Minute)) { //Если ночь
							SetTime(0);
						} else {
							SetTime (1);
						}
					}else{
							SetTime (1);
					};
				} else {
					SetTime (1);
				};
			} else {
				SetTime (cTime);
			}
		};
		string s = PlayerPrefs.GetString ("pl"); //Чтение сохранения
		// A non-empty testSave replaces the stored save, so the scene can be started from a fixed
		// state.
		if (testSave != string.Empty) s = testSave;
		if (s != string.Empty) { //Игровые переменные
			print (s);
			// Rewrites the long field names into the short s, o and t names the item records use,
			// and the t_/f_ markers into JSON booleans, before JsonUtility parses the text.
			s = s.Replace ("\"stat\":", "\"s\":");//Перевод сохранения из перемееных класса StateButtons в int с поддержкой флагов в сохранении
			s = s.Replace ("\"order\":", "\"o\":");	
			s = s.Replace ("\"timer\":", "\"t\":");
			s = s.Replace ("\":t_", "\":true");//Перевод флагов в сохранении
			s = s.Replace ("\":f_", "\":false");
			data = (GameData)JsonUtility.FromJson (s, typeof(GameData));
			loaded = true;
		};
		if (PlayerPrefs.HasKey ("sync")) { //Чтение данных аккаунта для синхронизации
			syncLog = PlayerPrefs.GetString ("sync").Split (new char[]{ ';' });
		};
		// Sizes come from the scene's configured lists, so arrays in an older or shorter save are
		// brought up to the current counts of pillows, shop sections, games, posters, figures and
		// events.
		data.pillowTimer = RestoreScript.Restore (data.pillowTimer, pc.item [0].item.Length);//Создание пустых массивов данных, если они не были созданны ранее
		data.shop = RestoreScript.Restore (data.shop, pc.item.Length);
		data.games = RestoreScript.Restore (data.games, games.games.Length);
		for (int i = 0; i < data.shop.Length && i < pc.item.Length; i++) {
			data.shop [i].items = RestoreScript.Restore (data.shop [i].items, pc.item [i].item.Length);
		};
		// Shop section 5 tracks clothes ownership, so it is sized by the clothes list rather than
		// by pc.item.
		data.shop[5].items = RestoreScript.Restore (data.shop[5].items, clothes.Length);
		data.posters = RestoreScript.Restore (data.posters, posters.Length);
		// Restore receives an empty array instead of null for figures.
		if (data.figures == null)
			data.figures = new int[0];
		data.figures = RestoreScript.Restore (data.figures, figures.Length);
		data.events = RestoreScript.Restore (data.events, ((EventsCont)GetComponent (typeof(EventsCont))).events.Length);
		data.shop [3].items [0].s = true; //Стол на стандартном значении
		if (data.lampStat == null || data.lampStat.Length == 0 ) {//Лампы
			data.lampStat = new bool[2];
			print ("lampStat Restored");
		};
		// An empty save means a new game: products whose save count is positive are replayed
		// without a reload, starting money and pills are set and the tutorial opens.
		if (s == string.Empty) { //Стандартные данные в новом сохранении
			for (int i = 0; i < Purchaser.use.products.Length; i++) {
				if (Purchaser.use.products [i].save > 0) {
					StartCoroutine(Donate (Purchaser.use.products [i].donateNum, false));
					print (Purchaser.use.products [i].name);
				}
			};
			data.money = 50;//Начальная сумма на балансе и количество освежающих таблеток
			data.nootrop = 1;
			Tutorial ();
		};
		catObject.gameObject.SetActive (data.cat);
		// The lamp is lit at night if it was on in the save or the game is new.
		StartCoroutine (lTurn.Lamp ((data.lamp || !loaded) && cTime == 1));
		if (TimeCont.use != null) {
			// Offline seconds are taken off the food timer, which is clamped to 0..600; for
			// example 400 seconds left and 1000 seconds away gives 0, so the food is waiting at
			// the door.
			if (data.eat.o) { //Установка таймера еды и проверка на уже закончившиеся
				data.eat.t -= TimeCont.use.diffInSeconds;
				if (data.eat.t < 0)
					data.eat.t = 0;
				if (data.eat.t > 600) {
					data.eat.t = 600;
				};
			}
			for (int m = 0; m < data.shop.Length; m++) {
				for (int i = 0; i < data.shop [m].items.Length; i++) {
					// Each running order loses the offline seconds, clamped to 0 at the bottom and
					// to its section's leadTime at the top.
					if (data.shop [m].items [i].o) {// Установка таймера заказов и проверка на уже закончившиеся
						data.shop [m].items [i].t -= TimeCont.use.diffInSeconds;
						if (data.shop [m].items [i].t < 0)
							data.shop [m].items [i].t = 0;
						if (m < pc.item.Length && data.shop [m].items [i].t > pc.item [m].leadTime) {
							data.shop [m].items [i].t = pc.item [m].leadTime;
						};
					}
				}
			};
			// The loan timer is not clamped; a negative value is treated as expired by Update,
			// which then calls Loan.
			if (data.loan.num != 0) { //Установка таймера кредита
				data.loan.t -= TimeCont.use.diffInSeconds;
			};
			// Pillow wear keeps growing while away only if the saved action was 3, the same action
			// Update uses to count pillow time.
			if (data.action == 3 && data.shop [0].cUse != 0) { //Установка таймера надежности подушек
				data.pillowTimer [data.shop [0].cUse - 1] += TimeCont.use.diffInSeconds;
			};
			// Seasonal objects are shown only inside fixed day-of-year windows.
			specialObjects [0].SetActive (TimeCont.use.time.DayOfYear >= 301 && TimeCont.use.time.DayOfYear <= 305); //Кот Матвей
			specialObjects [1].SetActive (TimeCont.use.time.DayOfYear <= 7 || TimeCont.use.time.DayOfYear >= 357); //Венок
			specialObjects [2].SetActive(data.coffeeMachine); //Кофемашина
		};
		eatObj[data.cEat].SetActive (data.eat.s); //Установка оставшейся еды
		// A pillow marked in use but no longer owned is taken off the bed.
		if (data.shop [0].cUse > 0 && !data.shop [0].items [data.shop [0].cUse - 1].s)
			data.shop [0].cUse = 0;//Сброс установленой подушки
		PosterReset (); //Установка постеров
		PillowReset (); //Установка подушек и анимации
		FiguresReset (); //Установка статуэток
		aquarium.SetActive (data.shop [4].items [0].s); //Включенный аквариум
		GetSleepStat ();//Проверка на возможность сна
		if (Purchaser.use.IsInitialized ()){ //Загрузка имен товаров для покупок
			StartCoroutine (Purchaser.use.GetProduct ());
		}else{
			Purchaser.use.InitializePurchasing (true);
		};
		menuButtons [5].hide = Localization.use.saveName != "Русский";
		menuButtons [2].submenu [5].hide = Application.platform != RuntimePlatform.IPhonePlayer;//Кнопка только на iOS
		menuButtons [0].submenu [5].submenu [2].hide = Application.platform != RuntimePlatform.Android; // Кнопка смены ориентации только на Android
		actionEvents [5].@event.answer [0].name = Localization.GetText (188) + Space () + "10₽";// Установка начальной цены для кофе
		actionEvents [7].@event.text = Localization.GetText (199) + "\n" + Localization.GetText (216);
		actionEvents [13].@event.text = Localization.GetText (233) + "\n" + Localization.GetText (241);
		// data.d holds a purchase code that Donate saved before reloading the scene; it is applied
		// here once and cleared.
		if (data.d > 0) { //Ресет через кнопки покупок в случае запроса перезапуска игры
			StartCoroutine (Donate (data.d, false));
			data.d = 0;
		}
		if (data.nootrop < 0) data.nootrop = 0; //Исправления ошибок с редкими сохранениями
		cActionName = string.Empty;
		// With notifications on, all pending ones are cancelled at start; OnApplicationQuit
		// schedules a fresh set from the current state.
		push = PlayerPrefs.GetInt ("push") == 1;
		if (push)
			Push (3);
		yield return new WaitForEndOfFrame ();
		ResetFont (); //Установка шрифта после загрузки
		// With no stored preference Sound toggles the music; since nothing is playing yet it
		// starts and stores 1.
		if (!PlayerPrefs.HasKey ("sound")) { //Включение/отключение и установка музыки
			Sound ();
		} else {
			if (PlayerPrefs.GetInt ("sound") == 1)
				a.Play ();
		}
		// Daily gift and the version note apply only to a loaded save whose player is alive; the
		// note shows when its text exists and the stored version differs, then the version is
		// recorded.
		if (loaded && !player.dead) { //Бонус за вход и рекламный текст версии
			GiftEveryDay ();
			if (Localization.GetText (126) != string.Empty && PlayerPrefs.GetString ("version") != Application.version) {
				helpText [0] = Localization.GetText (125) + Space () + Application.version + ":";
				helpText [1] = string.Format (Localization.GetText (126), "\n");
				windowSize = 6;
				PlayerPrefs.SetString ("version", Application.version);
			}
		}
		StartCoroutine (WeatherLoad ());
	}
	
	/// <summary>
	/// Counts a login streak: only a day number exactly one above the previous session's continues
	/// it, any other gap resets it to 0. giftNum cycles 1..10 and pays 25 + 25·n, so day 1 gives 50
	/// and day 10 gives 275; every third day also adds one pill. Purchase with a negative amount
	/// credits the money.
	/// </summary>
	public void GiftEveryDay(){
		if (TimeCont.use.time.DayOfYear == TimeCont.use.oldTime.DayOfYear + 1) {
			data.giftNum++;
			if (data.giftNum > 10) data.giftNum = 1;
			int m = 25 + data.giftNum * 25;
			helpText[0] = Localization.GetText (201) + ": " + data.giftNum;
			helpText[1] = Localization.GetText (202) + "\n";
			if (data.giftNum % 3 == 0) {
				helpText [1] += Localization.GetText (205) + "\n";
				data.nootrop ++;
			};
			helpText[1] += string.Format (Localization.GetText (203), m);
			if (data.giftNum % 3 != 0) helpText[1] += "\n" + Localization.GetText (204);
			Purchase (-m);
		} else {
			data.giftNum = 0;
		}
	}
	/// <summary>
	/// Uses in-memory weather first, then the cached JSON; a new request is made only when the
	/// cached hour differs from now or no name is known.
	/// </summary>
	public IEnumerator WeatherLoad(){
		city = PlayerPrefs.GetString ("city");
		if (string.IsNullOrEmpty (cWeather.name)) {
			string str = PlayerPrefs.GetString ("weather");
			if (!string.IsNullOrEmpty (str))
				cWeather = (CurrentWeather)JsonUtility.FromJson (str, typeof(CurrentWeather));
			if (TimeCont.use.time.Hour != cWeather.hour || string.IsNullOrEmpty(cWeather.name)){
				// DetectCity is started, not awaited, so on a first run city is still empty below
				// and the request is skipped for this load.
				if (!PlayerPrefs.HasKey ("city"))
					StartCoroutine (DetectCity ());
				if (!string.IsNullOrEmpty (city)) {
					WWW www2 = new WWW (server + "weather/weather.php?city='" + city + "'");
					yield return www2;
					// A reply is accepted only without error and shorter than 20 characters, then
					// cached with the current hour.
					if (string.IsNullOrEmpty (www2.error) && www2.text.Length < 20) {
						cWeather.name = www2.text;
						cWeather.hour = TimeCont.use.time.Hour;
						Debug.Log ("Loaded weather: " + cWeather.name);
						SaveWeather ();
					}
				}
			}
		};
		// The first weather entry whose name or altName matches is applied; "Clear" or an empty
		// name only colours the settings button red.
		if (!string.IsNullOrEmpty (cWeather.name) && cWeather.name != "Clear"){
			for (int i=0; i<weather.Length; i++) {
				if (weather [i].name == cWeather.name || weather [i].altName == cWeather.name) {
					// The cloud layer uses the texture for the current time index when that slot
					// exists.
					if (cTime < weather [i].tex.Length && weather [i].tex [cTime] != null) {
						cloud.material.SetTexture ("_MainTex", weather [i].tex [cTime]);
						cloud.gameObject.SetActive (true);
					};
					if (weather [i].aChannel != 0) {
						Color cl = cloud.material.color;
						cl.a = weather [i].aChannel;
						cloud.material.color = cl;
					};
					cloud.material.mainTextureScale = weather [i].tilingCloud;
					// Daylight only: lightCoof scales every intensity pair and dirMinus darkens
					// the ambient colour. These change times[0] in place, so each scene load
					// applies them once.
					if (cTime == 0) { //Чтение коофицентов света
						if (weather [i].lightCoof != 0) {
							cLightCoof.x = weather [i].lightCoof;
							for (int m = 0; m < times [0].intensity.Length; m++) {
								times [0].intensity [m].x *= weather [i].lightCoof;
								times [0].intensity [m].y *= weather [i].lightCoof;
							}
						};
						if (weather [i].dirMinus != 0) {
							cLightCoof.y = weather [i].dirMinus;
							times [0].dirLight -= new Color (weather [i].dirMinus, weather [i].dirMinus, weather [i].dirMinus);
							RenderSettings.ambientLight = times [0].dirLight;
						}
					};
					if (weather [i].obj != null)
						weather [i].obj.SetActive (true);
					cloudOffset = weather [i].speed;
					Debug.Log (city + ": " + cWeather.name);
					// Green marks the weather button as applied, red as unavailable.
					menuButtons [0].submenu [5].submenu [3].textColor = colors [1];					
					break;
				}
			}
		} else {
			menuButtons [0].submenu [5].submenu [3].textColor = colors [2];	
		};
	}

	public void SelectCity(){
		// selectName 6 makes OnGUI show the city text field in the centre window.
		selectName = 6;
		actionEvents [17].@event.text = Localization.GetText (310) + "\n" + Localization.GetText (320);
	}
	public IEnumerator DetectCity(){
		// Cleared first, so a failed request leaves the city empty; a successful one is stored so
		// later loads skip detection.
		city = string.Empty;
		WWW www2 = new WWW ("http://ip-api.com/json?fields=city");
		yield return www2;
		if (string.IsNullOrEmpty (www2.error)) {
			LoadCity data1 = (LoadCity)JsonUtility.FromJson (www2.text, typeof(LoadCity));
			city = data1.city;
			PlayerPrefs.SetString ("city", city);
		}
	}
	public void SaveWeather(){
		string cWstr = JsonUtility.ToJson (cWeather);
		PlayerPrefs.SetString ("weather", cWstr);
	}
	/// <summary>
	/// Clearing the cached name forces WeatherLoad to fetch again after the scene reloads.
	/// </summary>
	public void SetCity(){
		PlayerPrefs.SetString ("city", city);
		cWeather.name = string.Empty;
		SaveWeather ();
		Application.LoadLevel (0);
	}
	public void ResetFont () { //Установка шрифта
		// Font and size factor come from the active language entry and are shared by TextStyle and
		// both skins.
		TextStyle.font = Localization.use.langs [Localization.use.cLang].font;
		fontCoof = Localization.use.langs [Localization.use.cLang].fontCoof;
		skin.font = TextStyle.font;
		skinTr.font = TextStyle.font;
	}

	/// <summary>
	/// Every time group is switched off except group v, and even that one stays off at graphics
	/// level 0. The ambient colour and window material follow the group; day turns the lamp off and
	/// night turns it on unless the player's action is 3.
	/// </summary>
	public void SetTime(int v){//Установка стандартных текстур и материалов поочередно, поиск компонентов в группах времени
		cTime = v;
		for (int n=0; n<times.Length; n++) {
			for (int o = 0; o < times [n].lights.Length; o++) {
				if (times [n].lights [o] != null)				
					times [n].lights [o].gameObject.SetActive (n == v && levelGraphics > 0);
			};
			for (int m = 0; m < times [n].objs.Length; m++) {
				if (times [n].objs [m] != null)				
					times [n].objs [m].SetActive (n == v && levelGraphics > 0);
			}
		};
		RenderSettings.ambientLight = times [v].dirLight;
		windowRenderer.material = times [v].winMaterial;
		if (v == 0) {
			StartCoroutine (lTurn.Lamp (false));
		}else{
			if (player.cAction2 != 3)
				StartCoroutine (lTurn.Lamp (true));
		};
	}

	public void SetGraphics(){
		// Level 2 shows only the high-detail objects; levels 0 and 1 show only the others.
		for (int i = 0; i < highLevelGraphics.Length; i++) { //Включить или отключить компонентные обекты
			if (highLevelGraphics [i] != null)
				highLevelGraphics[i].SetActive (levelGraphics == 2);
		};
		for (int i = 0; i < otherLevelGraphics.Length; i++) {
			if (otherLevelGraphics [i] != null)
				otherLevelGraphics[i].SetActive (levelGraphics != 2);
		};
		QualitySettings.SetQualityLevel (levelGraphics);
	}

	/// <summary>
	/// Cycles 0, 1, 2, 0; SetTime runs again because which time-group objects are visible depends
	/// on the level.
	/// </summary>
	public void ChangeGraphics(){
		if (levelGraphics < 2) {
			levelGraphics ++;
		} else {
			levelGraphics = 0;
		};
		PlayerPrefs.SetInt ("levelGraphics", levelGraphics);
		QualitySettings.SetQualityLevel (levelGraphics);
		SetGraphics ();
		SetTime (cTime);
		GraphicsButtonText ();
	}

	public void GraphicsButtonText(){
		// Reads QualitySettings.names by levelGraphics, so the project needs at least three
		// quality levels.
		menuButtons [0].submenu [5].submenu [1].name = Localization.GetText (223) + ":" + Space () + QualitySettings.names [levelGraphics]; //Установка имени кнопке от выбранного режима графики
	}
	/// <summary>
	/// Steps the orientation index and wraps to 0 past the end; only a positive step is persisted.
	/// </summary>
	public void ChangeOrientation(int v){
		cOrient += v;
		if (cOrient >= orientations.Length) cOrient = 0;
		if (v > 0) PlayerPrefs.SetInt ("orientation", cOrient);
		Screen.orientation = orientations [cOrient];
		menuButtons [0].submenu [5].submenu [2].name = Localization.GetText (228) + ":" + Space ();
		if (cOrient == 0) {
			menuButtons [0].submenu [5].submenu [2].name += "Auto Rotation";
		} else {
			menuButtons [0].submenu [5].submenu [2].name += Screen.orientation;
		};

	}
	public int GetGraphicsLevel(){
		return levelGraphics;
	}
	
	// Update is called once per frame
	public void Update () {
		guiX = Screen.height / 8; //Размер интерфейса от размера экрана
		float speed = 0;
		// The centre window opens at 25 guiX per second and closes or holds at 10.
		if (windowY.x <= windowY.y)
			speed = 10;
		else
			speed = 25;
		windowY.y = Mathf.MoveTowards (windowY.y, windowY.x, guiX * Time.deltaTime * speed);//Движения окошек
		GetSleepStat ();
		// The regular interface is active only when no window, menu, shop, wardrobe or mini-game
		// is open.
		guiStat = helpText [0] == string.Empty && !menu && !shop && cClothes == -1 && games.cGame == -1; //Интерфейс активен и включается при отстутствии активности
		// Example: a 1080-pixel screen gives guiX 135, so text size is 25 × 1 × 135 / 100 = 33
		// after truncation.
		TextStyle.fontSize = (int)(25 * fontCoof * guiX / 100); //Текст и его увеличение при том же разрешении
		skin.button.fontSize = (int)(23 * fontCoof * guiX / 100);
		skin.label.fontSize = skin.button.fontSize;
		skin.box.fontSize = skin.button.fontSize;
		// Back is available while the centre window uses the default options, inside the menu, or
		// when a caller requested it; Escape then goes back, or to pc.ShopBack while shopping
		// without the menu.
		backStat = helpTextOption == defaultOption || menu || backButton;
		if (backStat && Input.GetKeyDown(KeyCode.Escape)){
			if (!shop || menu){
				Back ();
			} else {
				pc.ShopBack ();
			}
		};

		// The cloud texture scrolls on each axis at the weather speed and snaps back to 0 once
		// past 1.
		if (cloud.gameObject.activeInHierarchy) {
			if (cloudOffset.x != 0) {
				float v = cloud.material.mainTextureOffset.x + Time.deltaTime * cloudOffset.x;
				Vector2 v2 = cloud.material.mainTextureOffset;
				v2.x = v;
				cloud.material.mainTextureOffset = v2;
				if (cloud.material.mainTextureOffset.x > 1) {
					v = 0;
					v2 = cloud.material.mainTextureOffset;
					v2.x = v;
					cloud.material.mainTextureOffset = v2;
				};
			};
			if (cloudOffset.y != 0) {
				float v = cloud.material.mainTextureOffset.y + Time.deltaTime * cloudOffset.y;
				Vector2 v2 = cloud.material.mainTextureOffset;
				v2.y = v;
				cloud.material.mainTextureOffset = v2;
				if (cloud.material.mainTextureOffset.y > 1) {
					v = 0;
					v2 = cloud.material.mainTextureOffset;
					v2.y = v;
					cloud.material.mainTextureOffset = v2;
				};
			}
		};

		// At night the night-vision effect and light follow nvStat, a lit lamp switches night
		// vision off, and text is tinted by which of the three cases applies.
		if (cTime == 1) {
			(nightVision as MonoBehaviour).enabled = nvStat;
			nightVisionLight.enabled = nvStat;
			if (data.lamp) {
				TextStyle.normal.textColor = new Color (0.9f, 0.9f, 0.9f);
				currectColor = new Color (0.85f, 0.85f, 0.85f);
				nvStat = false;
			} else if (nvStat) {
				TextStyle.normal.textColor = new Color (0.8f, 0.8f, 0.8f);
				currectColor = new Color (0f, 1, 0f);
			} else {
				TextStyle.normal.textColor = new Color (0.7f, 0.7f, 0.7f);
				currectColor = new Color (0.65f, 0.65f, 0.65f);
			}
		} else {
			TextStyle.normal.textColor = colors [0];
			currectColor = TextStyle.normal.textColor;
		}
		// Window parallax: offset = 0.2 − (cameraX + 3.75) / 35, so camera x −3.75 gives 0.2 and
		// 3.25 gives 0; without scrolling the offset stays 0.
		if (CameraCont.use.scrollStat) {
			float cWinPos = 0.2f - (CameraCont.use.transform.position.x + 3.75f) / 35;
			Vector2 oA = times [cTime].winMaterial.mainTextureOffset;
			oA.x = cWinPos;
			times [cTime].winMaterial.mainTextureOffset = oA;
		} else {
			float cWinPos = 0;
			Vector2 oA = times [cTime].winMaterial.mainTextureOffset;
			oA.x = cWinPos;
			times [cTime].winMaterial.mainTextureOffset = oA;
		}
		// Settings entries turn green when their feature is on; the sync entry turns red when the
		// last account request failed.
		if (menu && submenu == 0) {//Изменения окраски текста в настройках
			if (a.isPlaying) {
				menuButtons [0].submenu [0].textColor = colors [1];//Включенная фоновая музыка
			} else {
				menuButtons [0].submenu [0].textColor = colors [0];
			}
			if (push) {
				menuButtons [0].submenu [5].submenu [0].textColor = colors [1];//Включенные уведомления
			} else {
				menuButtons [0].submenu [5].submenu [0].textColor = colors [0];
			};
			if (data.autoMode) {
				menuButtons [0].submenu [3].textColor = colors [1];//Автоматический режим
			} else {
				menuButtons [0].submenu [3].textColor = colors [0];
			};
			if (CheckSync ()) {//Синхронизация
				if (!syncError) {
					menuButtons [0].submenu [4].textColor = colors [1];
				} else {
					menuButtons [0].submenu [4].textColor = colors [2];
				}
			} else {
				menuButtons [0].submenu [4].textColor = colors [0];
			}
		};
		if (data.eat.o && data.eat.t > 0) { //Запущен таймер
			data.eat.t -= Time.deltaTime;
		};
		// While a door event waits the door shakes on z by up to 0.01 and doorTimer grows.
		if (data.doorEvent != 0) { //Запущен таймер
			doorTimer += Time.deltaTime;
			knockPingPong = Mathf.PingPong (Time.time, 0.1f);
			float v = -knockPingPong*0.1f;
			Vector3 v2 = door.transform.localPosition;
			v2.z = v;
			door.transform.localPosition = v2;
		};
		// A running loan counts down; at zero Loan resolves it once, guarded by loanEnd.
		if (data.loan.num != 0) {
			if (data.loan.t > 0) {
				data.loan.t -= Time.deltaTime;
			}else{//Если кредит прошел по таймеру
				if (!loanEnd){
					Loan ();
				}
			};
		};
		if (data.speedTime > 0) { //Запущен таймер
			data.speedTime -= Time.deltaTime;
		};
		// Every running order counts down to 0. cOrder is replaced only by a strictly smaller
		// timer or when it is empty (not ordered, time 0), so an order that reached 0 stays
		// selected until DoorOpen resets cOrder.
		for (int m = 0; m < data.shop.Length; m++) {
			for (int i = 0; i < data.shop [m].items.Length; i++) {
				if (data.shop [m].items [i].o) {
					if (data.shop [m].items [i].t > 0) { //Запущен таймер
						data.shop [m].items [i].t -= Time.deltaTime;
					} else {
						data.shop [m].items [i].t = 0;
					};
					if (data.shop [m].items [i].t < cOrder.t || !cOrder.o && cOrder.t == 0) {
						cOrder = data.shop [m].items [i];//Выбрать на таймер
					};
				}
			}
		};
		// Pillow wear grows only while sleeping action 3 is active with a pillow in use.
		if (player.cAction2 == 3 && data.shop [0].cUse != 0) {
			data.pillowTimer [data.shop [0].cUse - 1] += Time.deltaTime;//Счетчик времени использования подушки
		};
		// Death is shown only once no other window is open.
		if (player.dead && helpText [0] == string.Empty) {//Игрок умер при отсутствии ошибок
			Dead (deadReason, false);
		};
		// Cleared each frame so OnApplicationQuit writes at most one save per frame.
		cSave = false;
	}

	/// <summary>
	/// Operator precedence gives two cases: by day, sleep needs the window closed; at night, it
	/// needs the lamp off and no bedside lamp lit for the current spot (lampStat[0] with action 3,
	/// lampStat[1] with action 2).
	/// </summary>
	public void GetSleepStat(){
		sleepStat = !data.windowOpen && cTime == 0 || cTime == 1 && !data.lamp && !(player.cAction == 3 && data.lampStat [0] || player.cAction == 2 && data.lampStat [1]);
	}

	/// <summary>
	/// Splits seconds into days, hours and minutes with plural forms from localized lists. Example
	/// 93784 s: 1 day, 2 hours, 3 minutes. Minutes are dropped when there are days but no hours,
	/// and seconds appear only when nothing else was printed, so 45 gives "45 &lt;seconds&gt;." and
	/// 0 gives "0 &lt;seconds&gt;.". Appending to the initial null string works because C#
	/// concatenation treats null as empty.
	/// </summary>
	public string TextTimer(float v){ //Перевод секунд в текстовый эквивалент
		string str = null;
		float d = Mathf.Floor (v / 60 / 60 / 24);
		float h = Mathf.Floor (v / 60 / 60 - d * 24);
		float m = Mathf.Floor (v / 60 - h * 60 - d * 24 * 60);
		bool n = false;
		if (d > 0) {
			str += d + Space () + TextCase (d, Localization.GetArray (27, ";"));
			n = true;
		};
		if (h > 0) {
			if (n)
				str += "," + Space ();
			str += h + Space () + TextCase (h, Localization.GetArray (28, ";"));
			n = true;
		};
		if (m > 0 && (h > 0 || d == 0)) {
			if (n)
				str += "," + Space ();
			str += m + Space () + TextCase (m, Localization.GetArray (29, ";"));
			n = true;
		};
		if (!n) {
			float s = Mathf.Floor (v - m * 60 - h * 60 * 60 - d * 24 * 60 * 60);
			str += s + Space () + TextCase (s, Localization.GetArray (30, ";"));
		};
		str += ".";
		return str;
	}

	/// <summary>
	/// Picks one of three word forms. Values above 14 are reduced to their last digit: 21 becomes 1
	/// and takes form 0, 112 becomes 2 and takes form 1, while 11 to 14, 0 and 5 to 9 take form 2.
	/// </summary>
	public string TextCase(float n, string[] v){ //Перевод секунд в правильное текстовое окончание
		int m;
		while (n > 14) {
			m = (int)Mathf.Floor (n / 10);
			n -= m * 10;
		}
		if (n == 1) {
			return v [0];
		} else if (n > 1 && n < 5) {
			return v [1];
		}
		return v [2];
	}

	public string Space (){//Про пробелы, если японский, то пробелов нету
		// Text fragments joined with Space are concatenated directly when the Japanese language is
		// active.
		if (Localization.use.saveName == "Japanese")
			return string.Empty;
		return space;
	}

	/// <summary>
	/// Null restores the default option set for the centre window.
	/// </summary>
	public void SetOption(ChildEvent[] v){
		if (v != null) {
			helpTextOption = v;
		} else {
			helpTextOption = defaultOption;
		}
	}

	/// <summary>
	/// StartCoroutine runs synchronously up to the first yield, so wait 1 clears at once, letting
	/// the caller fill helpText right after; wait 0 defers the clear to the end of the frame so the
	/// current GUI pass finishes first. The window height is zeroed only outside the menu, and any
	/// pending account request is disposed.
	/// </summary>
	public IEnumerator ResetText(int wait) { //Сброс окна
		if (wait == 0)
			yield return new WaitForEndOfFrame ();
		helpText [0] = string.Empty;
		helpText [1] = string.Empty;
		helpTextOption = defaultOption;
		bigOptionButton = false;
		selectName = 0;
		windowSize = 4;
		cTex = null;
		backButton = false;
		if (!menu) {
			windowY.x = 0;
			windowY.y = 0;
		};
		if (www != null)
			www.Dispose ();
	}

	/// <summary>
	/// Deferred form of the reset, used from button handlers during OnGUI.
	/// </summary>
	public void ResetText(){
		StartCoroutine (ResetText (0));
	}

	public void SetEventOption(int winSize, bool bButton){
		windowSize = winSize;
		backButton = bButton;
	}

	public void SetTex(Texture v){
		cTex = v;
	}

	/// <summary>
	/// The coroutine receives the previous action name before it is replaced, so it can tell
	/// whether the action changed.
	/// </summary>
	public void SetAction(Action v){
		StartCoroutine (SyncAfterSetAction (cActionName));
		if (v != null) {
			cActionName = Localization.GetText (v.nameNum);
			if (v.aboutNum != 0) {
				cActionAbout = Localization.GetText (v.aboutNum);
			} else {
				cActionAbout = v.about;
			}
		} else {
			cActionName = string.Empty;
			cActionAbout = string.Empty;
		}
	}

	public void SetAction(int v1, int v2){
		StartCoroutine (SyncAfterSetAction (cActionName));
		cActionName = Localization.GetText (v1);
		cActionAbout = Localization.GetText (v2);
	}

	public void SetAction(string v1, string v2){
		StartCoroutine (SyncAfterSetAction (cActionName));
		cActionName = v1;
		cActionAbout = v2;
	}

	/// <summary>
	/// Waits one frame, then uploads the save only if the action changed to a non-empty one and the
	/// level has run for over half a second, which keeps startup calls from syncing.
	/// </summary>
	public IEnumerator SyncAfterSetAction(string v){
		yield return new WaitForEndOfFrame ();
		if (v != cActionName && cActionName != string.Empty && Time.timeSinceLevelLoad > 0.5f)
			StartCoroutine (Sync (0));
	}

	/// <summary>
	/// Negative amounts are income and are accepted unconditionally; positive ones need enough
	/// balance, otherwise event 10 starts and false is returned. The money itself changes over the
	/// following frames.
	/// </summary>
	public bool Purchase(int v){//Проверка на возможность покупки
		int c = 1;
		if (v < 0)
			c = -1;
		if (c < 0 || (c > 0 && data.money >= v)) {
			StartCoroutine (ContinuePurchase (v, c));
			return true;
		} else {
			EventStart (10);
			return false;
		}
	}

	/// <summary>
	/// All calls share cPurchase and move the balance by 255 while over 1000 remains, then 25 while
	/// over 50, then 1 per frame. Example: spending 1100 takes one 255 step, 32 steps of 25 down to
	/// 45, then 45 single steps, 78 frames in all, followed by a sync.
	/// </summary>
	public IEnumerator ContinuePurchase(int v, int c){ //Рекурсия вычитания/прибавления денег
		cPurchase += v;
		while (c * cPurchase > 0) {
			if (c * cPurchase > 1000) {
				data.money -= 255 * c;
				cPurchase -= 255 * c;
			} else if (c * cPurchase > 50) {
				data.money -= 25 * c;
				cPurchase -= 25 * c;
			} else {
				data.money -= 1 * c;
				cPurchase -= 1 * c;
			}
			yield return new WaitForEndOfFrame ();
		}
		StartCoroutine (Sync (0));
	}

	public void Error(string v){
		// Reset happens immediately so the error title and text set next are kept.
		StartCoroutine (ResetText (1));
		helpText [0] = Localization.GetText (65);
		helpText [1] = v;
	}

	public void EventStart(int v){
		actionEvents [v].@event.Start();
	}

	
	/// <summary>
	/// With no order pending this opens the buy dialog for dish n; otherwise it shows the remaining
	/// delivery time, or that the food is ready.
	/// </summary>
	public void EatOrder(int n){
		if (!data.eat.o) {
			EatEvent (n, 129);
		} else {
			StartCoroutine (ResetText (1));
			helpText [0] = Localization.GetText (67);
			if (data.eat.t > 0) {
				helpText [1] = Localization.GetText (68) + "\n" + Localization.GetText (111) + Space () + TextTimer ((float)data.eat.t);
			} else {
				helpText [1] = string.Format (Localization.GetText (69), Localization.GetText (97));
			};
		};
	}
	
	/// <summary>
	/// Stored food can be eaten only while the player sits at the table (action 2); without stored
	/// food the call turns into an order.
	/// </summary>
	public void EatSelect(int v){
		if (!data.eat.s) {
			EatOrder (v);
		} else {
			if (player.cAction == 2) {//Если за столом
				EatEvent (data.cEat, 82);
			};	
		};
	}

	/// <summary>
	/// Fills the shared event 0 with the dish's name and description; for the eating prompt (82)
	/// only the first word of the name is kept. answer[0].messageNum carries the dish index on to
	/// the answer.
	/// </summary>
	public void EatEvent(int v, int tNum){
		StartCoroutine (ResetText(1));
		string str = Localization.GetText (pc.co.actions [2].actions [v].nameNum);
		if (tNum == 82)
			str = str.Split (' ')[0];
		actionEvents [0].@event.name = str;
		actionEvents [0].@event.text = Localization.GetText (pc.co.actions [2].actions [v].aboutNum) + "\n" + Localization.GetText (tNum) + "?";
		actionEvents [0].@event.answer [0].messageNum = v;
		EventStart (0);
		backButton = true;
	}

	/// <summary>
	/// The food and bag vanish at once, but the stored-food flag drops only after one second.
	/// </summary>
	public IEnumerator EatFalse(){//Спрятать упаковку или вытянуть еду из холодильника
		eatObj [data.cEat].SetActive (false);
		eatBag.SetActive (false);
		yield return new WaitForSeconds (1f);
		data.eat.s = false;
	}

	/// <summary>
	/// With stored food this eats it; otherwise, if the price is affordable, it starts a 600-second
	/// order for dish v and shows its status.
	/// </summary>
	public void EatYes(int v){
		if (data.eat.s) {
			ResetText ();
			//Восполнить день
			player.eatSprite.sprite = eatObj [data.cEat].GetComponent<SpriteRenderer> ().sprite;
			StartCoroutine (EatFalse ());
			StartCoroutine (player.Eat ());
		} else if (Purchase (eatPrices [v])) {
			data.eat.o = true;
			data.eat.t = 600;
			data.cEat = v;
			EatOrder (0);
		}
	}
	/// <summary>
	/// Sets cEat one past the last dish index while the eating animation starts, then restores the
	/// real dish after five seconds, records event 6 and takes 50 from state 2.
	/// </summary>
	public IEnumerator UseSpice(){//Спецсобытие с плесенью
		player.eatSprite.sprite = player.spice;
		data.spice = false;
		int ocEat = data.cEat;
		StartCoroutine (EatFalse ());
		data.cEat = pc.co.actions [2].actions.Length;
		StartCoroutine (player.Eat ());
		yield return new WaitForSeconds (5f);
		helpText [0] = Localization.GetText (70);
		helpText [1] = string.Format (Localization.GetText (71), "\n");
		data.events [6] = 6;
		player.PlusStateFromCurrent (-50, 2);
		data.cEat = ocEat; 
	}

	/// <summary>
	/// Delivers every order whose timer reached 0 with a section-specific effect (0 pillow in hand,
	/// 1 poster, 2 ashtray, 3 figure, 4 aquarium), then starts any waiting door event, pays out a
	/// finished loan and, after a second, puts ordered food in the fridge.
	/// </summary>
	public IEnumerator DoorOpen(){
		////////STATE
		for (int n = 0; n < data.shop.Length; n++) {
			for (int i = 0; i < data.shop [n].items.Length; i++) {
				if (data.shop [n].items [i].o && data.shop [n].items [i].t <= 0) {
					if (n == 0) { //Подушка
						data.shop [0].cUse = i + 1;
						pillowArm.GetComponent<MeshRenderer> ().material.SetTexture ("_MainTex", pillowTex [i]);
						pillowArm.SetActive (true);
						player.arm [0].SetActive (false);
						player.arm [1].SetActive (false);
					} else if (n == 1) { //Постер
						Posters (i, true);
					} else if (n == 2) { //Пепельница
						data.shop [n].cUse = i + 1;
					} else if (n == 3) { //Статуэтка
						FiguresMode (i);
					} else if (n == 4) { //Аквариум
						aquarium.SetActive (true);
					};
					data.shop [n].items [i].s = true;
					data.shop [n].items [i].o = false;
					data.shop [n].items [i].t = 0;
					cOrder = new Item();
					// Calm bonus is leadTime / 8640 truncated: a 86400-second lead time gives 10,
					// 43200 gives 5.
					int rCalm = (int)(pc.item [n].leadTime / 8640);
					StartCoroutine (player.PlusStates (2, rCalm));
					helpText [0] = Localization.GetText (84);
					helpText [1] = string.Format (Localization.GetText (108), Localization.GetText (pc.item [n].item [i].nameNum)) + "\n" + 
						string.Format(Localization.GetText(192), Localization.GetText(16), rCalm + "%");
				};
			};
		};
		// doorEvent is a 1-based index into EventsCont events; it is cleared a frame after the
		// event starts.
		if (data.doorEvent > 0) {
			doorTimer = 0;
			data.cEvent = data.doorEvent;
			EventsCont.use.events [data.doorEvent - 1].Start ();
			yield return new WaitForEndOfFrame ();
			data.doorEvent = 0;
		};
		if (data.loan.num != 0 && loanEnd) {
			// A negative amount credits the loan's win value.
			Purchase (-EventsCont.use.loans [data.loan.num - 1].win);
			data.loan.num = 0;
			loanEnd = false;
		};
		if (data.eat.o && data.eat.t <= 0) {
			yield return new WaitForSeconds (1);
			eatBag.SetActive (true);
			data.eat.o = false;
			data.eat.s = true;
		};
	}

	public void DoorKnockText(){
		helpText [0] = Localization.GetText (72);
		helpText [1] = Localization.GetText (73) + Space () + Localization.GetText (26);
	}

	/// <summary>
	/// While the timer runs this only shows the time left. On expiry it resolves once: a roll of
	/// 0..99 above the loan's coof loses it and clears it, otherwise it stays with loanEnd set
	/// until DoorOpen pays. Example: coof 70 loses on 71..99, 29 of 100 rolls.
	/// </summary>
	public void Loan(){
		helpText [0] = Localization.GetText (74);
		if (data.loan.t > 0) {
			helpText [1] = string.Format (Localization.GetText (75), TextTimer (data.loan.t) + "\n");
		} else {
			if (!loanEnd) {
				loanEnd = true;
				data.loan.t = 0;
				if (UnityEngine.Random.Range (0, 100) > EventsCont.use.loans [data.loan.num - 1].coof) {
					helpText [1] = Localization.GetText (76);
					if (data.loan.num == 1) {
						helpText [1] += "\n" + Localization.GetText (77);
					} else {
						helpText [1] += "\n" + Localization.GetText (78);
					}
					data.loan.num = 0;
				}
			};
			if (data.loan.num != 0)
				helpText [1] = Localization.GetText (79) + "\n" + string.Format (Localization.GetText (69),"");
			data.lastEventDay = TimeCont.use.time.DayOfYear;
		};
	}
	public void UpgradePC(){
		// Price is 500 divided by the next upgrade factor, so 0.25 costs 2000; nothing happens at
		// the last level or when the purchase is refused.
		if (data.pcUpg < pc.upgradeCoof.Length - 1 && Purchase ((int)(1 / pc.upgradeCoof [data.pcUpg + 1] * 500))) {
			data.pcUpg ++;
			pc.UpgradeEvent ();
		}
	}

	//ИНТЕРФЕЙС
	public void OnGUI () {
		GUI.skin = skinTr;
		string bText = Localization.GetText (80);
		if (cActionName != string.Empty) {
			// Boxes start at a negative y so only their lower part shows at the top edge.
			RenderWindow (new Vector2 (Screen.width / 2 - guiX, -guiX * 1.4f), new Vector2 (guiX * 2, guiX * 2), 0.75f, string.Empty);//Окно активности
			if (cActionAbout != string.Empty) {
				if (!blockButton && GUI.Button (new Rect (Screen.width / 2 - guiX * 0.9f, 0, guiX * 0.5f, guiX * 0.5f), string.Empty)) {//Кнопка "Вопорсы" при информации об активности
					StartCoroutine (ResetText (1));
					helpText [0] = cActionName;
					helpText [1] = cActionAbout;
					if (player.cAction2 == 1 && data.speedTime <= 0){
						CreateSpeedButtons ();//Активация временного ускорения из информации об активности
					}
				};
				GUI.DrawTexture (new Rect (Screen.width / 2 - guiX, -guiX * 0.1f, guiX * 0.7f, guiX * 0.7f), guiTex [6]);//Вопросик
				GUI.Label (new Rect (Screen.width / 2 - guiX * 0.85f, guiX * 0.125f, guiX * 2, guiX), cActionName, TextStyle);
			} else {
				GUI.Label (new Rect (Screen.width / 2 - guiX, guiX * 0.125f, guiX * 2, guiX), cActionName, TextStyle);
			};
			if (player.cAction2 == 1) {
				DoubleButton (new Vector2 (Screen.width / 2 + guiX * 0.45f, guiX * 0.05f));
			}
		};
		// The balance box and its cash button appear only while money is above 0.
		if (data.money > 0) { //Вывод баланса и кнопка эвента в кассу
			RenderWindow (new Vector2 (-guiX * 0.9f, -guiX * 1.4f), new Vector2 (guiX * 2, guiX * 2), 0.75f, string.Empty);//Окно баланса
			Rect rCash = new Rect (0, 0, guiX, guiX * 0.55f);
			if (!blockButton) {
				GUI.skin = skinTr;
				if (GUI.Button (rCash, string.Empty)){
					EventStart (5);//Кнопка запуска эвента
				}
			};
			GUI.DrawTexture (rCash, guiTex [15]);//Кнопка кассы
			GUI.skin = skin;
			GUI.Label (new Rect (0, guiX * 0.14f, guiX * 0.9f, guiX), data.money + " ₽");//Денежный баланс
		};
		GUI.skin = skin;
		// Bottom bar for poster, figure and clothes placement: apply, remove and exit occupy
		// thirds of the width.
		if (cPoster != -1 || cFigure != -1 || cClothes != -1) { //Интерфейс постеров и статуэток и одежды
			if (cPosterPlace != -1 || cFigurePlace != -1) {//Кнопка применения
				if (GUI.Button (new Rect (0, Screen.height - guiX / 2, Screen.width / 3, guiX / 2), Localization.GetText (3))) {
					if (cPosterPlace != -1) {//Активация слоя на котором предложено повесить постер
						Posters (-1, true);//Сохранить изменения и закрыть интерфейс
					} else if (cFigurePlace != -1) {
						FiguresApply ();
					}
				}
			};
			if (oldPosterPlace != -1 || cFigurePlace != -1) { //Кнопка снятия
				if (GUI.Button (new Rect (Screen.width / 3, Screen.height - guiX / 2, Screen.width / 3, guiX / 2), Localization.GetText (61))) {
					if (oldPosterPlace != -1) { //Снятие выбранного постера
						posters [oldPosterPlace].imageNum = -1;
						// When the removed poster sat elsewhere, the slot picked this time returns
						// to its saved image.
						if (oldPosterPlace != cPosterPlace) posters [cPosterPlace].imageNum = data.posters [cPosterPlace] - 1;
						posters [oldPosterPlace].SetTexture (null);
						Posters (-1, true);//Сохранить изменения и закрыть интерфейс
						PosterReset ();
					} else if (cFigurePlace != -1) {//Снятие выбранной статуэтки
						data.figures [cFigurePlace] = 0;
						FiguresReset ();
						FiguresMode (-1);//Сохранить изменения и закрыть интерфейс
					};

				}
			};
			if (cClothes == -1) {
				if (GUI.Button (new Rect (Screen.width / 3 * 2, Screen.height - guiX / 2, Screen.width / 3, guiX / 2), Localization.GetText (81))) { //Кнопка выхода без какого либо действия
					Back ();
				}
			};
			if (cFigure != -1 || cClothes != -1) {
				float sY = 1.5f;
				if (cClothes != -1) {
					sY = 1;
					string str = Localization.GetText (82);
					// An item still needs buying when it is unowned and has an in-game price or a
					// store product; the store price string is shown once the product is loaded.
					bool buy = !data.shop[5].items[cClothes].s && (clothes[cClothes].price > 0 || clothes[cClothes].donateNum > 0);
					if (buy){
						str = Localization.GetText(129);
						if (clothes[cClothes].donateNum == 0){
							str += Space () + "(" + clothes[cClothes].price + Space () + Localization.GetText(234) + ")";
						}else if(Purchaser.use.products[clothes[cClothes].donateNum].product != null){
							str += Space () + "(" + Purchaser.use.products[clothes[cClothes].donateNum].product.metadata.localizedPriceString + ")";
						}
					};
					if (GUI.Button(new Rect(guiX, Screen.height - guiX * 0.5f, Screen.width - guiX * 2, guiX * 0.5f), str)){
						if (!buy){
							ApplyClothes();
						}else if(clothes[cClothes].donateNum > 0){
							BuyProduct(clothes[cClothes].donateNum);
						} else if (clothes[cClothes].price > 0 && Purchase(clothes[cClothes].price)){
							data.shop[5].items[cClothes].s = true;
						}
					}
				};
				// The previous arrow appears only above index 0 and the next arrow only below the
				// last entry.
				if (cFigurePlace > 0 || cClothes > 0) {
					if (GUI.Button (new Rect (0, Screen.height - guiX * sY, guiX, guiX), guiTex [1])) {
						if (cFigurePlace > 0) {
							FigurePlaceNext (-1);//Выбор следующей статуэтки через кнопку назад
						} else {
							ClothesNext (-1);
						}
					}
				};
				if ((cFigurePlace < figures.Length - 1 && cFigure > -1) || (cClothes < clothes.Length - 1 && cClothes > -1)) {
					if (GUI.Button (new Rect (Screen.width - guiX, Screen.height - guiX * sY, guiX, guiX), guiTex [2])) {
						if (cFigure > -1) {
							FigurePlaceNext (1);//Выбор следующей статуэтки через кнопку вперед
						} else {
								ClothesNext (1);
						}
					}
				}
			}
		};
		if (helpText [2] != string.Empty) {//Обычный текст в центе экрана
			// The caption doubles the shared font size and halves it back so the other labels keep
			// their size.
			if (windowSize < 6 || helpText [0] == string.Empty) {
				TextStyle.fontSize *= 2;
				RenderWindow (new Vector2 (Screen.width / 2 - guiX * 2, guiX * 1.125f), new Vector2 (guiX * 4, guiX * 0.75f), 0.75f, string.Empty);
				GUI.Label (new Rect (Screen.width / 2 - guiX * 2, guiX * 1.25f, guiX * 4, guiX), helpText [2], TextStyle);
				TextStyle.fontSize /= 2;
			}
		};
		////Вывод текста
		if (helpText [0] != string.Empty) {
			float y = RenderCenterWindow (windowSize, helpText [0]);
			////Кнопки
			if (windowY.x == windowY.y) {//При остановках окошек
				////Вывод Текста
				GUI.Label (new Rect (Screen.width / 2 - guiX * 1.5f, y, guiX * 3, Screen.height), helpText [1], TextStyle); 
				float mX=0;		
				Vector2 oPos = Vector2.zero;
				// Window rows and option count set the height of the optional event texture.
				float yT = Screen.height / 2 + windowSize * guiX * 0.25f - (helpTextOption.Length * 0.5f + 1.7f) * guiX;
				// Button width in guiX: 3.5 stacked for big buttons, 3.5 split across several
				// options, or 2 for one. Example with two options: mX 1.75, option 0 spans centre
				// − 1.75 to centre, option 1 spans centre to centre + 1.75.
				if (bigOptionButton) {
					mX=3.5f;
					if (helpTextOption.Length < 3)
						yT -= helpTextOption.Length * 0.25f * guiX;
				} else if (helpTextOption.Length > 1) {
					mX=3.5f / helpTextOption.Length;
				} else {
					mX=2;
				}
				if (cTex != null) { //Текстура для окна эвента
					GUI.DrawTexture (new Rect (Screen.width / 2 - guiX, yT, guiX * 2, guiX * 2), cTex);
				}
				//Расположение кнопок в окне ивента, и их создание
				oPos.y = -y + Screen.height;
				// Iterates backwards; in big mode each drawn button moves the next one up, so
				// option 0 ends on top.
				for (int i = helpTextOption.Length - 1; i >= 0; i--) {
					if (i == 0 || bigOptionButton) {
						if (helpTextOption.Length == 1 || bigOptionButton) {
							oPos.x = Screen.width / 2 - guiX * (mX / 2);
						} else {
							oPos.x = Screen.width / 2 - guiX * mX;
						}
					} else {
						oPos.x = Screen.width / 2 - guiX * mX + guiX * mX * i;
					};
					if (i < helpTextOption.Length && i >= 0 && !helpTextOption [i].hide) {
						if (helpTextOption [i].nameNum != 0)
							helpTextOption [i].name = Localization.GetText (helpTextOption [i].nameNum);
						if (helpTextOption [i].font != null)
							GUI.skin.font = helpTextOption [i].font;
						if (GUI.Button (new Rect (oPos.x, oPos.y, guiX * mX, guiX * 0.5f), helpTextOption [i].name)) {
							EventsCont.use.ChildEventStart (helpTextOption [i]);
						}	
						if (helpTextOption !=null && i < helpTextOption.Length && helpTextOption[i].font != null)
							ResetFont ();
						if (bigOptionButton)
							oPos.y -= guiX * 0.5f;
					}
				}
				// Fields follow selectName: 3 shows the login, 4 login and password, 5 only the
				// new password.
				if (selectName > 0) {
					skin.textField.fontSize = (int)(25 * fontCoof * guiX / 100);
					if (selectName == 1) {
						data.name = TextBox (data.name, Screen.height / 2);
					} else if (selectName == 2) {
						data.catName = TextBox (data.catName, Screen.height / 2);
					} else if (selectName > 2 && selectName < 6) {
						float ecY = Screen.height / 2;
						if (selectName == 4 || selectName == 5) {
							if (selectName != 5) {
								ecY += guiX;
								syncLog [1] = TextBox (syncLog [1], ecY);
							} else {
								syncLog [3] = TextBox (syncLog [3], ecY);
							}
							GUI.Label (new Rect (Screen.width / 2 - guiX * 1.5f, ecY - guiX * 0.5f, guiX * 3, Screen.height), Localization.GetText (271), TextStyle);
							ecY -= guiX * 1.5f;
						};
						if (selectName != 5) {
							GUI.Label (new Rect (Screen.width / 2 - guiX * 1.5f, ecY - guiX * 0.5f, guiX * 3, Screen.height), Localization.GetText (270), TextStyle); // Текст логин
							syncLog [0] = TextBox (syncLog [0], ecY);
						};
					} else if (selectName == 6){ //Ввод погоды вручную
						city = TextBox (city, Screen.height / 2);	
					};
				};
				// Tutorial step 1 draws the player's state icons under the text.
				if (tutorialNum == 1) {//Подсказки состояния персонажа
					for (int i = 0; i < player.states.Length; i++) {
						GUI.DrawTexture (new Rect (Screen.width / 2 - guiX * 0.6f + i * guiX * 0.4f, Screen.height / 2 + guiX * 0.15f, guiX * 0.4f, guiX * 0.4f), player.states [i].tex);
					}
				}
			}
		} else if (!menu) {
			if (!shop) { //Дополнительные кнопки и иконка действий/состояния игрока при отсутствии активностей
				// At night with the lamp off, no placement running and sleep possible, buttons
				// toggle night vision and click the lamp.
				if (cTime == 1 && !data.lamp && cPoster == -1 && sleepStat && cFigure == -1 && cClothes == -1) {
					if (GUI.Button (new Rect (0, Screen.height - guiX / 2, guiX * 2.2f, guiX / 2), Localization.GetText (175))) {
						nvStat = !nvStat;
					}
					if (GUI.Button (new Rect (Screen.width - guiX * 2, Screen.height - guiX / 2, guiX * 2, guiX / 2), Localization.GetText (176))) {
						lTurn.gameObject.SendMessage ("Click", Vector3.zero);
					}
				};
				// Icons stack downwards from the door anchor: grey while their timer runs, clamped
				// to the screen edge once ready, and skipped while off-screen to the right.
				if (data.eat.o || cOrder.o || data.doorEvent != 0 || data.loan.num != 0) { //Иконки событий/заказов/еды
					GUICurrent (door.transform.position, new Vector2 (-guiX * 0.2f, 2.5f * guiX));
					Vector2 vPos = Vector2.zero; //Персонаж										
					Color gC = GUI.color;
					vPos.x = cCurrect.x;
					if (data.doorEvent != 0) { //Откл. и под дверью
						vPos.x = cCurrect.x;
						if (vPos.x > Screen.width - guiX * 0.45f)
							vPos.x = Screen.width - guiX *0.45f;
						if (vPos.x < Screen.width){
							if (GUI.Button (new Rect (vPos.x - knockPingPong * guiX, cCurrect.y, guiX * 0.35f, guiX * 0.35f), guiTex [9])) {
								DoorKnockText ();
							}
						}
						vPos.y += guiX * 0.4f;
					}
					if (data.eat.o) {
						vPos.x = cCurrect.x;
						if (data.eat.t > 0) { //Откл.
							GUI.color = Color.gray;
						} else { //Под дверью
							if (vPos.x > Screen.width - guiX * 0.45f)
								vPos.x = Screen.width - guiX * 0.45f;
						};
						if (vPos.x < Screen.width) {
							if (GUI.Button (new Rect (vPos.x, cCurrect.y + vPos.y, guiX * 0.35f, guiX * 0.35f), player.states [0].tex)) {
								EatOrder (0);
							}
						};
						GUI.color = gC;
						vPos.y += guiX * 0.4f;
					}
					if (cOrder.o) {
						vPos.x = cCurrect.x;
						if (cOrder.t > 0) { //Откл.
							GUI.color = Color.gray;
						} else { //Под дверью
							if (vPos.x > Screen.width - guiX * 0.45f)
								vPos.x = Screen.width - guiX * 0.45f;
						};
						if (vPos.x < Screen.width) {
							if (GUI.Button (new Rect (vPos.x, cCurrect.y + vPos.y, guiX * 0.35f, guiX * 0.35f), guiTex [7])) {
								COrderInfo ();
							}
						};
						
						vPos.y += guiX * 0.4f;
					}
					if (data.loan.num != 0) {
						vPos.x = cCurrect.x;
						if (data.loan.t > 0) { //Откл.
							GUI.color = Color.gray;
						} else { //Под дверью
							if (vPos.x > Screen.width - guiX * 0.45f)
								vPos.x = Screen.width - guiX * 0.45f;
						};
						if (vPos.x < Screen.width) {
							if (GUI.Button (new Rect (vPos.x, cCurrect.y + vPos.y, guiX * 0.35f, guiX * 0.35f), guiTex [10])) {
								Loan ();
							}
						};
					}
					player.GUICurrent ();
				};
				GUI.color = colors [0];
			}
		} else {
			// The menu goes up to three levels deep, chosen by submenu and submenu2.
			if (submenu == -1) {
				MenuRenderer (menuButtons, bText);//Вывод первого подменю настроек
			} else {
				if (submenu2 == -1) {
					MenuRenderer (menuButtons [submenu].submenu, menuButtons [submenu].name); //Второе подменю
				} else {
					MenuRenderer (menuButtons [submenu].submenu [submenu2].submenu, menuButtons [submenu].submenu [submenu2].name);
				}
			}
		};
		// The back button reads "close" whenever some window, placement or game is open.
		if (helpText [0] != string.Empty || menu || cClothes != -1 || cPoster != -1 || cFigure != -1 || games.cGame != -1) {
			bText = Localization.GetText (81);
		};
		if (backStat) { //Кнопка выхода
			RenderWindow (new Vector2 (Screen.width - guiX * 1.1f, -guiX * 1.4f), new Vector2 (guiX * 2, guiX * 2), 0.75f, string.Empty);//Окно активности
			if (menu || backButton) {//Кнопка назад в мини окошке
				if (helpText [0] != string.Empty && windowY.x == windowY.y) {
					BackButton (GetWindowSize (windowSize).x);
				}
			};
			if (GUI.Button (new Rect (Screen.width - guiX * 1.025f, guiX * 0.025f, guiX, guiX / 2), bText)) {
				Back ();
			}
		}
	}

	/// <summary>
	/// Showing sets player.guiStat immediately and fades in; hiding fades out first and clears it
	/// afterwards. At 5 per second a full fade takes 0.2 seconds.
	/// </summary>
	public IEnumerator GUIStat(bool v){//Плавное появление и пропадание интерфейса
		if (v)
			player.guiStat = v;
		while (guiColor.a < 1 && v != false) {
			guiColor.a += Time.deltaTime * 5;
			yield return new WaitForEndOfFrame ();
		}
		while (guiColor.a > 0 && !v) {
			guiColor.a -= Time.deltaTime * 5;
			yield return new WaitForEndOfFrame ();
		}
		player.guiStat = v;
	}

	public void GUICurrent(Vector3 v, Vector2 s) { //Текущая позиция персонажа для определения высоты иконок над головой и положение иконок
		Vector2 wPos = Camera.main.WorldToScreenPoint (v);
		cCurrect = new Vector2 (wPos.x + s.x, wPos.y + s.y);
	}
	
	public void BackButton(float y){
		if (GUI.Button (new Rect (Screen.width / 2 - guiX * 1.75f, y - guiX * 0.7f, guiX * 0.5f, guiX * 0.5f), guiTex [1])) {
			Back ();
		}
	}
	
	/// <summary>
	/// Input is cut at the first quote, double quote, backtick or colon, so "ab:cd" becomes "ab",
	/// and the field accepts at most 16 characters.
	/// </summary>
	public string TextBox(string t, float y){
		for (int i = 0; t != null && i < t.Length; i++) {//Запрещенные символы в имени
			if (t [i] == '\'' || t [i] == '"' || t [i] == '`' || t [i] == ':') {
				string q = string.Empty;
				for (int n = 0; n < i; n++) {
					q += t [n];
				};
				t = q;
			};
		};
		return GUI.TextField (new Rect (Screen.width / 2 - guiX * 1.5f, y, guiX * 3, guiX * 0.4f), t, 16); //"Ввод имени в центре экрана, лимит символов 16";
	}

	/// <summary>
	/// Orders with more than 12 hours left get a second button that spends a pill through
	/// NootropSkipDay to cut a day.
	/// </summary>
	public void COrderInfo(){ //Окно с информацией о заказе
		helpText [0] = Localization.GetText (84);
		if (cOrder.t > 0) { //Если заказано
			helpText [1] = string.Format (Localization.GetText (96), TextTimer ((float)cOrder.t)+"\n");
			if (cOrder.t > 43200){ //Большое время поставки - окно во весь экран
				windowSize = 5; //Если большое дополнительная кнопка скипа дня
				bigOptionButton = true;
				helpTextOption = new ChildEvent[2];
				helpTextOption [1] = defaultOption [0];
				helpTextOption [0] = CreateButton (UseNootropText ("1/" + Localization.GetArray (27, ";") [0]), 0, "NootropSkipDay", 0);
			}
		} else {
			helpText [1] = string.Format (Localization.GetText (69), Localization.GetText (98));
		};
		
	}

	/// <summary>
	/// Options 0 and 1 start events 3 and 4, and option 2 is the default close button.
	/// </summary>
	public void CreateSpeedButtons(){ //Доп. кнопки в окне об активности
		windowSize = 6;//Чтобы не заходили за край
		bigOptionButton = true;
		helpTextOption = new ChildEvent[3];
		helpTextOption [2] = defaultOption [0];
		helpTextOption [0] = CreateButton (string.Empty, 180, "EventStart", 3);
		helpTextOption [1] = CreateButton (string.Empty, 181, "EventStart", 4);
		GetCNootrop ();
		backButton = true; //Нужна кнопка выхода
	}

	public ChildEvent CreateButton(string n, int nNum, string m, int mNum){
		ChildEvent b = new ChildEvent ();
		b.name = n;
		b.nameNum = nNum;
		b.message = m;
		b.messageNum = mNum;
		b.answer = string.Empty;
		return b;
	}

	/// <summary>
	/// The button shows X2 while a speed-up runs and then opens its remaining time; otherwise X1
	/// opens event 3.
	/// </summary>
	public void DoubleButton(Vector2 v){ //Кнопка коофицента времени
		GUI.skin = skinTr;
		skinTr.button.fontSize = skin.button.fontSize;
		string str = "X1";
		Rect rTime = new Rect (v.x, v.y, guiX * 0.4f, guiX * 0.4f);
		SetCGUIColor (GUI.color.a);
		GUI.DrawTexture (rTime, guiTex [16]);
		if (data.speedTime > 0) {
			GUI.color = new Color (1, 0.72f, 0, GUI.color.a);
			str = "X2";
		} else {
			if (cTime == 0)
				GUI.color = colors [0] * 0.9f;
		};
		if (GUI.Button (rTime, str) && !blockButton) {
			if (data.speedTime > 0){
				SpeedInfo (178);
			} else {
				EventStart (3);
			}
		};
		GUI.color = colors [0];
		GUI.skin = skin;
	}

	/// <summary>
	/// Closes one layer per call, in priority order: window, nested submenu, submenu, menu, trash
	/// game, wardrobe, poster, figure; with nothing open it opens the menu.
	/// </summary>
	public void Back(){
		StartCoroutine (ButtonClick ());
		if (helpText [0] != string.Empty) {
			ResetText ();
		} else if (submenu >= 0) {
			if (submenu2 >= 0) {
				submenu2 = -1;
			} else {
				submenu = -1;
			}
		} else if (menu) {
			OpenMenu ();
		} else if (games.cGame != -1) {
			if (games.cGame == 0)
				games.TrashGame (0);
		} else if (cClothes != -1) {
			ClothesReset ();	
		} else if (cPoster != -1) {
			Posters (-1, false);
		} else if (cFigure != -1) {
			FiguresReset ();
			FiguresMode (-1);
		} else {
			OpenMenu ();
		}
	}

	public void OpenMenu(){ //Менюшка при нажатии на кнопку в правом верхнем углу
		// Window height restarts at zero so the menu opens with its animation.
		menu = !menu;
		windowY.x = 0;
		windowY.y = 0;
	}

	public void ResetGUIColor(){
		guiColor.r = 0;
		guiColor.g = 0;
		guiColor.b = 0;
	}

	public void RenderWindow(Vector2 pos, Vector2 size, float a, string t){
		SetCGUIColor (a);
		GUI.DrawTexture (new Rect (pos.x, pos.y, size.x, size.y), guiTex [14]);//Рамка Интерфейса
		GUI.color = colors [0];
		if (t != string.Empty) {
			// The title offset grows with the window height, and narrow tall windows get their own
			// factor.
			float coof = 0.15f;
			if (size.y > Screen.height / 2.1f && size.x <= guiX * 2) {
				coof *= 1.35f;
			}else if (size.y > Screen.height / 2.25f) {
				coof *= 3.5f;
			}else if (size.y > Screen.height / 2.5f) {
				coof *= 1.35f;
			};
			Color cCol = GUI.color;
			cCol.a = a;
			GUI.color = cCol;
			GUI.Label(new Rect(pos.x, pos.y + guiX * coof, size.x, guiX), t, TextStyle);
			cCol = GUI.color;
			cCol.a = 1;
			GUI.color = cCol;
		}
	}

	public void SetCGUIColor(float a){
		if (cTime < times.Length && cTime != -1)
			GUI.color = times [cTime].guiColor; //Установка цвета интерфейса по времени
		GUI.color *= currectColor;
		// Daylight multiplies the requested alpha by 1.5.
		if (cTime == 0) {
			a *= 1.5f; //Если день - прозрачнее
		};
		Color cCol = GUI.color;
		cCol.a = a;
		GUI.color = cCol;
	}

	/// <summary>
	/// Hidden entries are skipped and not counted for height. A click sends the entry's message to
	/// its controller (this object by default), enters the next submenu level when nextSelect is
	/// set, and starts eventsNum when non-zero.
	/// </summary>
	public void MenuRenderer(Action[] v, string title){ //Рендерер подменю
		int max = v.Length;
		for (int i = 0; i < v.Length; i++) {
			if (v [i].hide)
				max--;
		};
		float y = RenderCenterWindow (max, title);
		if (windowY.x == windowY.y) { //Когда окно останавливается
			BackButton(y);
			float sizeXOne = 0;
			float cY = 0;
			for (int i = 0; i < v.Length; i++) {
				if (!v [i].hide) {
					sizeXOne = guiX * 3;
					if (v [i].font != null)
						GUI.skin.font = v [i].font;
					if (v [i].hide) {
						GUI.skin.button.normal.textColor = new Color (0.7f, 0.7f, 0.7f);
					} else {
						GUI.skin.button.normal.textColor = v [i].textColor * currectColor;
					}
					if (v [i].aboutNum != 0) {
						if (GUI.Button (new Rect (Screen.width / 2 + guiX * 1.25f, y + guiX * 0.6f * cY, guiX * 0.5f, guiX * 0.5f), "?")) {//При нажатии на вопросительный знак
							helpText [0] = Localization.GetText (v [i].nameNum);
							helpText [1] = Localization.GetText (v [i].aboutNum);
						}
					} else {
						sizeXOne += guiX * 0.5f;
					};
					if (v [i].nameNum != 0)
						v [i].name = Localization.GetText (v [i].nameNum);
					if (GUI.Button (new Rect (Screen.width / 2 - guiX * 1.75f, y + guiX * 0.6f * cY, sizeXOne, guiX * 0.5f), v [i].name)) {
						if (v [i].message != string.Empty) {
							if (v [i].controller == null)
								v [i].controller = gameObject;
							v [i].controller.SendMessage (v [i].message, v[i].messageNum);
						};
						if (v [i].nextSelect != 0) {
							if (submenu == -1) {
								submenu = i;
							} else {
								submenu2 = i;
							}
						};
						if (v [i].eventsNum != 0) {
							EventStart (v [i].eventsNum);
						}
					};
					if (v [i].font != null)
						ResetFont ();
					GUI.skin.button.normal.textColor = currectColor;
					cY += 1;
				}
			}
		}
	}
	
	/// <summary>
	/// Target height is rows × 0.5 guiX + 2 guiX, so 4 rows give 4 guiX; the return value is the y
	/// where the body text starts.
	/// </summary>
	public float RenderCenterWindow(int v, string title){ //Рендер окна текста в центре подходящего размера
		Vector2 v2 = GetWindowSize(v);
		windowY.x = v2.y * guiX * 0.5f + guiX * 2; //Текст в пределах окна мини
		RenderWindow (new Vector2 (Screen.width / 2 - guiX * 2,Screen.height / 2 - windowY.y/2), new Vector2 (guiX * 4, windowY.y), 1f, title);
		return v2.x;
	}

	/// <summary>
	/// Below 4 rows the window stays at 4; each extra row raises the text start by a quarter guiX,
	/// so 8 rows put it at half height minus 2 guiX.
	/// </summary>
	public Vector2 GetWindowSize(int v){
		int max = 4;
		float cY = Screen.height / 2 - guiX;
		if (v > max) {
			max = v;
			cY -= (max - 4) / 4f * guiX;
		}
		return new Vector2(cY, max);
	}
	
	/// <summary>
	/// Disabling TimeCont and the player before reloading makes OnApplicationQuit skip saving,
	/// since it requires an enabled player, so the deleted save is not written back.
	/// </summary>
	public void Reset() { //Полный сброс богами
		PlayerPrefs.DeleteKey ("pl");
		PlayerPrefs.DeleteKey ("date");
		save = false;
		TimeCont.use.enabled = false;
		player.enabled = false;
		Application.LoadLevel (0);
	}

	public void Stat() { //Статистика пользователя за всю игру (мало ли понадобится)
		helpText [0] = Localization.GetText (90);
		helpText [1] = Localization.GetText (99)+Space () + data.name + "\n" + Localization.GetText (100)+Space () + TextTimer ((float)data.allTime);
	}

	/// <summary>
	/// Codes 1 to 4 open fixed external pages; other codes do nothing.
	/// </summary>
	public void OpenSite(int v) { //Ссылки на сайты
		if (v == 1) {
			Application.OpenURL ("http://studio.example");	
		} else if (v == 2) {
			Application.OpenURL ("https://vk.com/example_studio");
		} else if (v == 3) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.YourLifeSimulator");
		} else if (v == 4) {
			Application.OpenURL ("https://m.vk.com/share.php?url=http://game.example/simulator/&title=Your%20Life%20Simulator&description=%D0%A1%D1%8B%D0%B3%D1%80%D0%B0%D0%B9%20%D0%B7%D0%B0%20%D1%81%D0%B0%D0%BC%D0%BE%D0%B3%D0%BE%20%D1%81%D0%B5%D0%B1%D1%8F!&image=https://i.imgur.com/wBXsuOC.png");
		}
	}
	
	public void SelectName(){ //Ввод имени
		selectName = 1;
	}

	public void GetCNootrop(){
		// The pill answer is hidden after death, otherwise it shows the pill count.
		actionEvents [4].@event.answer [2].hide = player.dead;
		if (!player.dead) actionEvents [4].@event.answer [2].name = Localization.GetText (82) + " (" + Localization.GetText (184) + Space () + data.nootrop + ")";
	}

	/// <summary>
	/// Works only without a running speed-up: one pill adds 86400 seconds of speed-up and 25 to
	/// state 1; no pills or an active speed-up shows a message instead.
	/// </summary>
	public void UseNootrop(){
		if (!player.dead) {
			StartCoroutine (ResetText (1));
			if (data.speedTime <= 0) {
				if (data.nootrop > 0){
					data.nootrop --;
					data.speedTime += 86400;
					StartCoroutine (player.PlusStates (1, 25));
					SpeedInfo (178);
					helpText [1] += "\n" + string.Format (Localization.GetText (192), Localization.GetText (15), "25%");
				} else {
					SpeedInfo (185);
				};
			} else {
				SpeedInfo (186);
			}
		}
	}
	
	public string UseNootropText(string v){
		return Localization.GetText (82) + Space () + Localization.GetText (181) + Space () + "(" + v + " - " + Localization.GetText (184) + Space () + data.nootrop + ")";
	}

	/// <summary>
	/// Takes one day off the selected order for one pill; with no pills it opens the pill event.
	/// </summary>
	public void NootropSkipDay() { //Срочный заказ за таблетку
		if (data.nootrop > 0) {
			cOrder.t -= 86400;
			data.nootrop --;
			StartCoroutine (ResetText (1));
			COrderInfo ();
		}else{
			GetCNootrop ();
			EventStart (4);
		}
	}
	
	/// <summary>
	/// Reviving this way costs three pills.
	/// </summary>
	public void RevilWithNootrop() {
		if (data.nootrop >= 3) {
			data.nootrop -= 3;
			RestartRevil ();
		}else{
			GetCNootrop ();
			EventStart (4);
		}
	}

	/// <summary>
	/// With revives left and the level running for over half a second, the save is reloaded through
	/// RestartRevil. Start replays code 7 before half a second passes, so that second call lands in
	/// the d == 7 branch: every state is set to three days, half the balance is spent and one
	/// revive is used.
	/// </summary>
	public void Revil() {
		if ((data.infRevive || data.revives > 0) && Time.timeSinceLevelLoad > 0.5f) {
			RestartRevil ();
		} else {
			if (data.d == 7) {//Только в первое обновление старая смерть без возможности
				for (int i = 0; i < data.states.Length; i++)
					data.states [i] = 3 * 24 * 60 * 60; //3 дня
				for (int i = 0; i < player.states.Length; i++) {
					player.states [i].current = 3 * 24 * 60 * 60;
				};
				Purchase (data.money / 2); //Потеря половины баланса
				helpText [0] = Localization.GetText (206);
				helpText [1] = Localization.GetText (208);
				if (data.revives > 0) {
					helpText [1] += "\n" + Localization.GetText (209);
					data.revives --;
				}
			} else {
				EventStart (9); //Эвент о отклонении смерти из-за обновления
			}
		}
	}

	public void RestartRevil(){//Сброс сохранения по нажатию на кнопку возраждения в начале дня
		// Code 7 is saved with the game so Start replays it as a revive; save runs before the flag
		// is lowered and the scene reloads.
		data.d = 7;
		OnApplicationQuit ();
		save = false; //Защита от сохранения
		Application.LoadLevel (0);
	}
	
	public void SpeedInfo(int v){
		StartCoroutine(ResetText(1)); //Текст в центре экрана про временное ускорение
		helpText [0] = Localization.GetText (177);
		// Message 185 has no time to show, so the remaining speed-up time is omitted for it.
		if (v != 185) {
			helpText [1] = Localization.GetText (v) + "\n" + Localization.GetText (227) + Space () + TextTimer (data.speedTime);
		} else {
			helpText [1] = Localization.GetText (v);
		}
	}

	/// <summary>
	/// The death text adds offline time when start is true and the cause text 14 + v unless v is
	/// -1; auto mode is switched off.
	/// </summary>
	public void Dead(int v, bool start){
		deadReason = v;
		actionEvents [8].@event.text = Localization.GetText (102) + Space () + TextTimer ((float)data.allTime);
		if (start)
			actionEvents [8].@event.text += "\n" + Localization.GetText (193) + Space () + TextTimer (TimeCont.use.diffInSeconds);
		if (v != -1)
			actionEvents [8].@event.text += "\n" + Localization.GetText (265) + ":" +  Space () + Localization.GetText (14 + v);
		data.autoMode = false;
		actionEvents [9].@event.answer [2].name = UseNootropText ("3");
		EventStart (8);
	}

	public void ChangeDay() { //Смена дня ночи при нажатии на лампу
		if (cTime == 1) {
			SetTime (0);
		} else {
			SetTime (1);
		}	
	}

	public void AutoMode(){
		data.autoMode = !data.autoMode;
	}
	/// <summary>
	/// v ≥ 0 enters placement for poster v and picks up the slot already showing it; v = -1 leaves,
	/// writing each slot as imageNum + 1 when pSave is set, or reverting through PosterReset
	/// otherwise.
	/// </summary>
	public void Posters(int v, bool pSave){
		cPoster = v;
		oldPosterPlace = -1;
		cPosterPlace = -1;
		player.DisableAction ();
		CloseAllClickObjects ();
		player.Anim (2, 0);
		StartCoroutine (GUIStat (false));
		blockButton = v != -1;
		for (int i = 0; i < posters.Length; i++) { //Каждый, кому доступен слой, становится интерактивным
			posters [i].Enabled (v != -1);
			if (v != -1) {
				if (v == posters [i].imageNum) {//Снять старый постер
					posters [i].OnMouseDown ();
					oldPosterPlace = i;
				}
			} else {
				if (pSave)
					data.posters [i] = posters [i].imageNum + 1;
			};
		};
		if (v == -1) {
			SetAction (0, 0);
			if (!pSave)
				PosterReset (); //Откатывает не сохранившиеся изменения
		} else {
			SetAction (174, 0);	
		};
	}

	public void PosterClick(int v){
		cPosterPlace = v;
		for (int i = 0; i < posters.Length; i++) {
			if (i != v)
				posters [i].OtherClick (); //Выбранный слой подсвечивается, остальные нет
		}
	}

	/// <summary>
	/// Saved values are image index + 1, so 0 means an empty slot.
	/// </summary>
	public void PosterReset(){
		for (int i = 0; i < posters.Length && i < data.posters.Length; i++) {
			if (data.posters [i] != 0) { //Если выбран
				posters [i].SetTexture (pc.item [1].item [data.posters [i] - 1].tex);
				posters [i].imageNum = data.posters [i] - 1; //Установка сохраненных значений
			} else {
				posters [i].SetTexture (null);
				posters [i].imageNum = -1;
			}
		};
		SyncAfterResetObject ();
	}

	/// <summary>
	/// pillows[0] is the one on the bed; owned spares fill slots 1 onwards. Example: pillows 0, 2
	/// and 3 owned with cUse 3 puts pillow 0 in slot 1 and pillow 3 in slot 2, and switches off
	/// slots 3 and up.
	/// </summary>
	public void PillowReset() {
		pillows[0].SetActive (data.shop [0].cUse != 0);
		if (data.shop [0].cUse != 0) {
			PillowTex (data.pillowBack);
		}
		int j = 0;
		for (int i = 0; i < data.shop[0].items.Length; i++) {//Установка запасных подушек
			if (data.shop [0].items [i].s && data.shop [0].cUse - 1 != i) {
				j++;
				if (j < pillows.Length) {
					pillows [j].SetActive (true);
					pillows [j].GetComponent<MeshRenderer> ().material.SetTexture ("_MainTex", pillowTex [i]);
				}
			}
		};
		for (int i = j+1; i < pillows.Length; i++) { //Отключенные места под все остальное
			pillows [i].SetActive (false);
		};
		SyncAfterResetObject ();
	}

	public void PillowRotate() { //Вращение подушки без устали, печально...
		// Turning back to the front is free; turning to the back needs a day of use on that
		// pillow, otherwise the remaining time is shown.
		if (data.pillowBack || data.pillowTimer [data.shop [0].cUse - 1] > 24 * 60 * 60) {
			PillowTex (!data.pillowBack);
		} else {
			Error (Localization.GetText (104) + Space () + TextTimer (24 * 60 * 60 - data.pillowTimer [data.shop [0].cUse - 1]));
		};
	}

	/// <summary>
	/// The first half of pillowTex holds front faces and the second half the backs of the same
	/// pillows.
	/// </summary>
	public void PillowTex(bool v){ //Установка подушки на передней или лицевой стороне
		if (v) {
			pillows[0].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", pillowTex [data.shop [0].cUse - 1 + pillowTex.Length / 2]);
		} else {
			pillows[0].GetComponent<MeshRenderer>().material.SetTexture("_MainTex", pillowTex [data.shop [0].cUse - 1]);
		};
		data.pillowBack = v;
	}

	public void PillowRemove(){ //Снятие подушки
		data.shop [0].cUse = 0;
		PillowReset ();
	}

	/// <summary>
	/// Starts on the slot that already holds figure v, or slot 0, moves the camera to a fixed view,
	/// and clears the camera override on exit.
	/// </summary>
	public void FiguresMode(int v){ //Установка фигурки
		cFigure = v;
		if (v > -1) {
			SetAction (236, 0);
			for (int i = 0; i < figures.Length; i++) {
				if (figures [i].num == v)
					cFigurePlace = i;
			};
			if (cFigurePlace == -1 || cFigurePlace > figures.Length)
				cFigurePlace = 0;
			CameraCont.use.custom = new Vector3 (-4, 1, -11);
			FigurePlaceNext (0);
		} else {
			SetAction (0, 0);
			CameraCont.use.custom = Vector3.zero;
			cFigurePlace = -1;
		}
	}

	public void FigurePlaceNext(int v) { //Переключение выбранной фигурки
		cFigurePlace += v;
		for (int i = 0; i < figures.Length; i++) {
			if (i != cFigurePlace)
				figures [i].CancelFigure (cFigure);//Отмена зеленой прозрачности и отображение
		};
		figures [cFigurePlace].SetFigure (cFigure);
	}

	/// <summary>
	/// Saved values are figure + 1, so 0 becomes -1 and leaves the slot empty.
	/// </summary>
	public void FiguresReset(){
		for (int i = 0; i < figures.Length; i++) {
			figures [i].SetFigure (data.figures [i] - 1);
			figures [i].ResetOld ();//Откат неустановленных значений
		};
		SyncAfterResetObject ();
	}

	/// <summary>
	/// Copies what each slot now shows into the save and leaves placement.
	/// </summary>
	public void FiguresApply(){
		for (int i = 0; i < figures.Length; i++) {
			data.figures [i] = figures [i].num + 1;
			figures [i].ResetOld ();//Сохранение значений
		};
		FiguresMode (-1);
	}

	/// <summary>
	/// Walks the player to one of two mirror spots by current side, previews the worn clothes, and
	/// sets the action text only once the player stands still.
	/// </summary>
	public IEnumerator ClothesAction(){
		menu = false;
		submenu = -1;
		if (player.transform.position.x < -0.2f) {
			player.Go (new Vector3 (-0.1f, 0.97f, -4.55f), null);	
		} else {
			player.Go (new Vector3 (0f, 0.97f, -4.55f), null);	
		}
		if (shop)
			player.Shop (false);
		cClothes = data.shop [5].cUse;
		ClothesText ();//Выбор первого варианта одежды - старая одежда
		CameraCont.use.CustomPos (new Vector3 (0, 1.5f, -10), Vector3.zero);
		while (player.cAction != 0) {
			yield return new WaitForEndOfFrame ();
		};
		SetAction (280, 0);
	}
	
	public void ClothesNext(int v) {
		cClothes += v;
		ClothesText ();
		player.SetClothes (cClothes);
	}

	/// <summary>
	/// Ends preview without applying: restores the worn clothes, clears the caption and the camera
	/// override.
	/// </summary>
	public void ClothesReset() { //Сброс одежды без применения
		cClothes = -1;
		ClothesText ();
		player.SetClothes (data.shop [5].cUse);
		SetAction (0, 0); //Сброс текста действия
		CameraCont.use.CustomPos (Vector3.zero, Vector3.zero);
	}

	public void ClothesText() {
		if (cClothes >= 0) {//Если не -1, установка имени из класса pc
			helpText [2] = Localization.GetText (clothes[cClothes].nameNum);
		} else {
			helpText [2] = string.Empty;
		}
	}

	public void ApplyClothes() {//Применить одежду
		data.shop[5].cUse = cClothes;
		ClothesReset ();//Сброс одежды без применения
	}

	/// <summary>
	/// Without a cat this opens store product 5; with one it opens the naming event and the
	/// cat-name field.
	/// </summary>
	public void Cat(){
		if (!data.cat) {
			BuyProduct (5);	
		} else {
			EventStart (11); //Название кота или приглашение кота покушать
			selectName = 2;
		}
	}

	public void BuyAquarium() {
		if (data.shop [4].items [0].o) {
			StartCoroutine (ResetText (1));
			helpText [0] = Localization.GetText (106);
			helpText [1] = pc.OrderText (230, (float)data.shop [4].items [0].t);
		} else if (data.shop [4].items [0].s) {
			aquarium.SetActive (true);
		} else {
			StartCoroutine (ResetText (1));
			pc.Buy (4, 0);
		};
	}

	public void CloseAllClickObjects () {//Закрытие всех кнопок на экране при открытии интерфейса, например, постеров
		ClickObject[] all = (ClickObject[])FindObjectsOfType (typeof(ClickObject));
		for(int i=0; i<all.Length; i++) {
			if (all[i] != this && all[i].actions.Length > 0) {
				StartCoroutine (all[i].GUIStat (false, true));
			}
		}
	}

	public void BuyProduct(int v){
		StartCoroutine (ResetText (1));
		helpText [0] = Localization.GetText (109);
		helpText [1] = "Loading...";
		Purchaser.use.BuyProductID (v);
	}
	
	/// <summary>
	/// reload true saves the code in data.d and reloads, so Start applies it with reload false;
	/// codes 1 and 9 reload here only in the editor, and otherwise the saved code waits for the
	/// next load. Applied codes: 1 speed-up hour plus 25 money, 9 a 10-money change, 2 and 3 pills,
	/// 4, 5, 10 and 11 money, 6 the cat, 7 and 8 a revive, 12 an outfit.
	/// </summary>
	public IEnumerator Donate (int v, bool reload){
		if (reload) {
			if ((v == 6 && !data.cat) || v != 6) {
				data.d = v;
				OnApplicationQuit ();
				save = false;
				if ((v != 1 && v != 9) || Application.isEditor) Application.LoadLevel ("Main");
			}
		} else {
			if (v == 1) { //Ускорение за рекламу
				data.speedTime += 3600;
				StartCoroutine (player.PlusStates (0, 1));
				StartCoroutine (player.PlusStates (1, 5));
				Purchase (-25);
				SpeedInfo (178);
				helpText [1] += "\n" + string.Format (Localization.GetText (192), Localization.GetText (15), "5%") + "\n" + string.Format (Localization.GetText (192), Localization.GetText (14), "1%") + "\n" + string.Format (Localization.GetText (203), "25");
			} else if (v == 9) {//Расход на кофе
				helpText [0] = Localization.GetText (106);
				helpText [1] = string.Format (Localization.GetText (203), "10");
				Purchase (-10);
			} else {
				if (loaded)
					helpText [0] = Localization.GetText (172);
				if (v < 4) {
					if (v == 2) {
						data.nootrop += 3;
					} else if (v == 3) {
						data.nootrop += 10;
					};
					helpText [1] = Localization.GetText (187);
				} else if (v < 6 || v == 10 || v == 11) {
					if (v == 4) {
						Purchase (-15000);
					} else if (v == 5) {
						Purchase (-50000);
					} else if (v == 10) {
						Purchase (-2000);
					} else if (v == 11) {
						Purchase (-5000);
					};
					helpText [1] = Localization.GetText (173);
				} else if (v == 6 && !data.cat) {
					data.cat = true;
					data.catName = Localization.GetText (183);
					catObject.gameObject.SetActive (true);
					helpText [1] = Localization.GetText (200);
				} else if (v < 9) {
					if (v == 8) {
						data.infRevive = true;
					};
					Revil ();
				} else if (v == 12) {
					data.shop[5].items[5].s = true;
					data.shop[5].cUse = 5;
				}; 
				// Purchasing is initialised again after a reward is applied, then the save is
				// uploaded a frame later.
				Purchaser.use.InitializePurchasing (true);
			};
			
			
			yield return new WaitForEndOfFrame ();
			
			StartCoroutine (Sync (0));
		}
	}

	public void MoneyCheat() {
		// Adds directly to the balance without the Purchase animation.
		data.money += 500;
	}

	public void PlusDayCheat() {
		// Moves TimeCont's time back one day and saves before reloading the scene.
		TimeCont.use.time = TimeCont.use.time.AddDays(-1);
		print (TimeCont.use.time);
		OnApplicationQuit ();
		Application.LoadLevel (0);
	}
	
	/// <summary>
	/// While set, resuming the app does not reload the scene.
	/// </summary>
	public void IgnorePause(bool v){
		ignorePause = v;
	}
	
	public void Coffee(){
		if (data.speedTime <= 0) {
			ShowAd (1);
		} else {
			SpeedInfo (186);
			windowSize = 5;
			bigOptionButton = true;
			helpTextOption = new ChildEvent[2];
			helpTextOption [1] = defaultOption [0];
			helpTextOption [0] = CreateButton (Localization.GetText (188) + Space () + "10₽", 0, "ShowAd", 9);
			backButton = true;
		}
	}

	public void AdInitialize(){
		Advertisement.Initialize("YOUR_GAME_ID");
	}


	/// <summary>
	/// The reward is saved through Donate before the ad shows; if ads are not ready, initialisation
	/// is retried and an error shown.
	/// </summary>
	public void ShowAd(int v) {
		if (Advertisement.IsReady ()) {
			StartCoroutine (Donate (v,true));
			Advertisement.Show ();
		} else {
			AdInitialize ();
			Error ("Not initialized.\nPlease try again.");
		}
	}

	/// <summary>
	/// Step 0 also shows the player-name field; later steps hide it.
	/// </summary>
	public void Tutorial() {
		tutorialNum ++;
		if (tutorialNum == 0) {
			selectName = 1;
		} else {
			selectName = 0;
		}
		tutorial [tutorialNum].Start ();
	}

	public void TutorialEnd() {
		ResetText ();
		tutorialNum = -1;
	}

	/// <summary>
	/// Stays true for one frame after Back, readable through GetButtonClick.
	/// </summary>
	public IEnumerator ButtonClick() { //Определения кликов на кнопках
		buttonClick = true;
		yield return new WaitForEndOfFrame ();
		buttonClick = false;
	}

	public bool GetButtonClick(){
		return buttonClick;
	}

	public void Sound(){ //Выключение фоновой музыки
		if (a.isPlaying) {
			a.Pause ();
			PlayerPrefs.SetInt ("sound", 0);
		} else {
			a.Play ();
			PlayerPrefs.SetInt ("sound", 1);
		}
	}

	/// <summary>
	/// Builds the language submenu from the Resources Language folder; each entry calls SetLanguage
	/// with its index.
	/// </summary>
	public void GetLanguages() {
		UnityEngine.Object[] objLang = Resources.LoadAll ("Language", typeof(object));
		menuButtons [0].submenu [2].submenu = new Action[objLang.Length];
		for (int i = 0; i < objLang.Length; i++) {
			menuButtons[0].submenu[2].submenu[i] = new Action ();
			menuButtons [0].submenu [2].submenu [i].name = objLang [i].name;
			menuButtons [0].submenu [2].submenu [i].message = "SetLanguage";
			menuButtons [0].submenu [2].submenu [i].messageNum = i;
			if (objLang [i].name == "Русский")
				menuButtons [0].submenu [2].submenu [i].font = Localization.use.langs [0].font;
		}
	}

	/// <summary>
	/// Stores the chosen language name, saves and reloads so every text is fetched again.
	/// </summary>
	public void SetLanguage(int v){
		PlayerPrefs.SetString ("lang", menuButtons [0].submenu [2].submenu [v].name);
		Localization.use.ResetPath ();
		OnApplicationQuit ();
		Application.LoadLevel (0);
	}

	public void About(){
		// The literal "{0}" is written back in place so that placeholder survives for a later
		// format, while {1} receives the app version.
		actionEvents [1].@event.text = string.Format (actionEvents [1].@event.text, "{0}", Application.version);
	}

	/// <summary>
	/// Account handler by code: 0 uploads the save, 1 and 2 open empty registration or login
	/// dialogs, 3 opens the password change, 4 submits the open dialog, 5 logs out.
	/// </summary>
	public IEnumerator Sync (int v){ //Обработчик аккаунта
		if (v == 0) {
			if (CheckSync () && !csync) {
				Debug.Log ("syncing");
				csync = true;
				// Saves first so the uploaded JSON, date and assembly-info are current; all values
				// are escaped into the query string.
				Save ();
				WWW syncWww = new WWW (
					string.Format (server + "sync/set.php?log={0}&pass={1}&s1={2}&s2={3}&s3={4}", 
						Uri.EscapeDataString (syncLog [0]),
						Uri.EscapeDataString (syncLog [1]),
						Uri.EscapeDataString (PlayerPrefs.GetString ("pl")),
						Uri.EscapeDataString (PlayerPrefs.GetString ("date")),
						Uri.EscapeDataString (PlayerPrefs.GetString ("assembly-info"))
					)
				);
				yield return syncWww;
				if (string.IsNullOrEmpty (syncWww.error)) {
					// "logerror" marks a rejected login; any other successful reply is kept in
					// syncLog[2].
					syncError = syncWww.text == "logerror";
					if (!syncError) syncLog [2] = syncWww.text;
				}
				// A short pause before csync clears spaces out back-to-back uploads.
				yield return new WaitForSeconds (0.3f);
				csync = false;
			}
		} else if (v > 0 && v < 4) {
			if (v == 3) {
				actionEvents [14].@event.nameNum = 266;
				actionEvents [14].@event.textNum = 272;
				// The current password is kept in [3] as the starting value of the new-password
				// field.
				syncLog [3] = syncLog [1];
			}else{
				syncLog = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty };
				actionEvents [14].@event.nameNum = 266 + v;
				actionEvents [14].@event.textNum = 269;
			}
			actionEvents [14].@event.tex = null;
			EventStart (14);
			bigOptionButton = false;
			helpTextOption = new ChildEvent[1];
			helpTextOption [0] = CreateButton (string.Empty, 3, "Sync", 4);
			// Codes 1, 2 and 3 map to text fields 3, 4 and 5.
			selectName = 2 + v;
			syncError = false;
		} else if (v == 4) {
			// The requests run only when these buttons become hidden, that is when credentials are
			// present or a login was typed for registration, and no error is pending.
			menuButtons [0].submenu [4].submenu [0].hide = (CheckSync () || selectName == 3 && syncLog [0] != string.Empty) && !syncError;
			menuButtons [0].submenu [4].submenu [1].hide = menuButtons [0].submenu [4].submenu [0].hide;
			if (menuButtons [0].submenu [4].submenu [0].hide) {//При нажатии на соответственную кнопку
				int oldsn = selectName;
				selectName = 0;
				string url = null;
				if (oldsn == 3) { //Регистрация
					url = server + "sync/reg.php?log=" + Uri.EscapeDataString(syncLog [0]);
				}else if (oldsn == 4 || oldsn == 0){//Вход в аккаунт или проверка
					url = string.Format (server + "sync/getNum.php?log={0}&pass={1}", Uri.EscapeDataString(syncLog [0]), Uri.EscapeDataString(syncLog [1]));
				}else if (oldsn == 5){//Смена пароля
					url = string.Format (server + "sync/chpass.php?log={0}&pass={1}&npass={2}", Uri.EscapeDataString(syncLog [0]), Uri.EscapeDataString(syncLog [1]), Uri.EscapeDataString(syncLog [3]));
				}
				// A random value makes every request URL differ.
				url += "&t=" + UnityEngine.Random.value;
				helpText [1] = "Loading...";
				www = new WWW (url);
				Debug.Log (url.Split ('?') [0]);
				if (www != null) {
					yield return www;
					helpText [1] = string.Empty;
					if (www != null && string.IsNullOrEmpty (www.error)) {
						syncError = www.text == "logerror";
						if (syncError) {
							Error (Localization.GetText(278));
							submenu2 = -1;
						}else if (oldsn == 3 || oldsn == 5) { // Выбор имени и смена пароля
							syncError = www.text == "userexists";
							if (syncError) {
								Error (Localization.GetText(274));
							}else{
								syncLog [1] = www.text;
							}
						};
						if (!syncError && CheckSync ()) { //Если нет ошибок и есть данные в аккаунте
							// A login stores "0" in [2], saves the credentials and reloads; other
							// successful requests show the account event, and registration also
							// uploads the current save.
							if (oldsn != 4) {
								actionEvents [14].@event.nameNum = 266;
								actionEvents [14].@event.textNum = 0;
								actionEvents [14].@event.text = string.Format (Localization.GetText (277), syncLog [0]) + "\n" + Localization.GetText (273);
								actionEvents [14].@event.tex = guiTex [17];
								EventStart (14);
								yield return new WaitForEndOfFrame ();
								submenu2 = -1;
								if (oldsn == 3)
									SyncAfterResetObject ();
							} else {
								syncLog [2] = "0";
								SyncSave ();
								Application.LoadLevel (0);
							}
						}
						
					}else{
						Error (Localization.GetText (276));
					}
				};
			}
		} else if (v == 5) { //Выход из синхронизированного аккаунта
			syncLog = null;
			PlayerPrefs.DeleteKey ("sync");
			Back ();
		}
	}

	/// <summary>
	/// Writes the ';'-joined form that Start splits on load.
	/// </summary>
	public void SyncSave(){
		if (syncLog != null && syncLog.Length > 2)
			PlayerPrefs.SetString ("sync", syncLog [0] + ";" + syncLog [1] + ";" + syncLog [2] + ";" + syncLog[3]);
	}

	public string GetSyncName() {
		if (syncLog != null && syncLog.Length > 0) {
			return syncLog [0];
		}
		return null;
	}

	/// <summary>
	/// An account counts as linked only with both login and password non-empty.
	/// </summary>
	public bool CheckSync() {
		return syncLog != null && syncLog.Length > 0 && syncLog[0] != string.Empty && syncLog[1] != string.Empty;
	}

	public void SyncAfterResetObject() {
		// Skipped during the first second, so the resets run by Start do not trigger uploads.
		if (Time.timeSinceLevelLoad > 1) {
			StartCoroutine (Sync (0));
		}
	}

	#region SAVE
	
	public void OnDisable () { //Предполагаемое сохранение при выключении игры
		OnApplicationQuit ();
	}
	
	/// <summary>
	/// Pausing saves; resuming after the first frame reloads the scene, unless IgnorePause is set,
	/// so Start reapplies offline time. cSave is cleared so a later quit saves again.
	/// </summary>
	public void OnApplicationPause (bool v){ 
		if (v) {//Когда кнопка используется даже без запуска сцены
			OnApplicationQuit ();
			cSave = false;
		} else if (Time.timeSinceLevelLoad > Time.deltaTime && !ignorePause) {
			Application.LoadLevel (0);
		}
	}

	public void Kill() { //Секретная мучительная смерть
		// Zeroes state 0, saves and reloads, so the next load starts with that state empty.
		player.states [0].current = 0;
		OnApplicationQuit ();
		Application.LoadLevel (0);
	}
	
	public void OnApplicationQuit() { //Сохранение игры
		// Saves at most once per frame, only with an enabled player and after half a second of
		// play. In auto mode an idle player is switched to action 3 when state 1 is below state 2
		// or a pillow is in use, otherwise to action 2.
		if (!cSave && player != null && use != null && player.enabled && Time.timeSinceLevelLoad > 0.5f) { //Сохранять только в незамороженном состоянии
			if (player.cAction2 == 0 && data.autoMode) {//Автоматический режим сна и таблетки
				if (player.states [1].current < player.states [2].current || data.shop [0].cUse != 0) {
					player.cAction2 = 3;
				} else {
					player.cAction2 = 2;
				}
			};
			player.ForcePlusStates ();
			PlayerPrefs.SetString ("version", Application.version);
			Save ();
			if (push && !player.dead)
				Push (2);
			cSave = true;
		}
	}
	
	public void Save() {
		// Pending purchase money is settled, states and timers are rounded, and a door event
		// younger than one second is dropped before the JSON is written.
		if (Logs.gameError == false) { //Если была подана ошибка, игра не будет сохраняться
			if (cPurchase != 0) {
				data.money -= cPurchase;
				cPurchase = 0;
			};
			for (int i = 0; i < player.states.Length && i < data.states.Length; i++) {//Округление состояний и таймеров
				data.states [i] = Mathf.Round ((float)player.states [i].current);
			};
			for (int n = 0; n < data.shop.Length; n++) {
				for (int i = 0; i < data.shop [n].items.Length; i++) {
					if (data.shop [n].items [i].o && data.shop [n].items [i].t > 0) 
						data.shop [n].items [i].t = Mathf.Round ((float)data.shop [n].items [i].t);
				}
			};
			if (data.loan.num != 0)
				data.loan.t = Mathf.Round(data.loan.t);
			data.allTime = Mathf.Round ((float)data.allTime);
			data.action = player.cAction2;
			if (data.doorEvent > 0 && doorTimer < 1)
				data.doorEvent = 0;
			string data1 = JsonUtility.ToJson (data);
			PlayerPrefs.SetString ("pl", data1);
			string str = null;
			// Every fourth entry from index 0 is a product's save count; the three entries between
			// are random values below the product count. With two products the layout is count,
			// three randoms, count, three randoms.
			for (int i = 0; i < Purchaser.use.products.Length*4; i++) {
				if (i % 4 == 0) {
					str += Purchaser.use.products [i/4].save;
				} else {
					str += UnityEngine.Random.Range (0, Purchaser.use.products.Length); //Шифровка сохранения покупок, для защиты от перезаписи
				};
			};
			SyncSave ();
			PlayerPrefs.SetString ("assembly-info", str);
			TimeCont.use.SaveDate ();
		};
	}

	#endregion

	public void TimeMachine(){ //Машина времени
		// Spends half the balance; the message appears only when no event is running.
		if (!player.dead) {
			if (data.cEvent == 0){
				StartCoroutine(ResetText(1));
				helpText [0] = Localization.GetText (263);
				helpText [1] = Localization.GetText (264);
			}
			Purchase (data.money/2);//Все или ничего, но не больше половины баланса
		}
	}

	/// <summary>
	/// Code 1 does nothing, 2 schedules notifications from the current state, 3 cancels all. mL is
	/// the shortest time until a draining state reaches zero, and rising states get their own
	/// notice at their limit. Reminders go 15 minutes, 1, 2 and 3 hours before mL when it is
	/// longer; for mL 5000 that gives 4100 and 1400 seconds. Food, orders and speed-up end are
	/// notified when they finish first.
	/// </summary>
	public void Push(int v){
		if (v == 1)
			return;
		if (v == 2) {
			float lM = 0;
			float mL = 0;
			for (int i = 0; i < player.states.Length; i++) {
				if (player.states [i].coof > 0) {
					lM = (float)((player.states [i].current) / player.states [i].coof);
					if (lM < mL || mL == 0)
						mL = lM;	
				} else {
					lM = (float)((player.states [i].GetLimit () - player.states [i].current) / -player.states [i].coof);
					if (lM > 0)
						SetPush ((int)lM, Localization.GetText (player.states [i].nameNum) + ": " + Localization.GetText (25));	
				}
			};
			float[] tUp = new float[]{ 15 * 60, 60 * 60, 2 * 60 * 60, 3 * 60 * 60 };
			foreach (int i in tUp) {//Таймер базовый
				if (mL > i)
					SetPush ((int)(mL - i), string.Format (Localization.GetText (218), TextTimer (i)));
			};
			SetPush ((int)mL, Localization.GetText (101));
			if (data.eat.o && data.eat.t > 0 && data.eat.t < mL)//Заказ еды в холодильник
				SetPush ((int)data.eat.t, string.Format (Localization.GetText (108), Localization.GetText (pc.co.actions [2].actions [data.cEat].nameNum).Split (' ')[0]));
			for (int i = 0; i < data.shop.Length; i++) {
				for (int n = 0; n < data.shop [i].items.Length; n++) {
					if (data.shop [i].items [n].o && data.shop [i].items [n].t > 0 && data.shop [i].items [n].t < mL) { //Сработает если заказ уже был сделан
						SetPush ((int)data.shop [i].items [n].t, string.Format (Localization.GetText (108), Localization.GetText (pc.item [i].item [n].nameNum)));	
					}
				}
			}; 
			if (data.speedTime > 0)
				SetPush ((int)data.speedTime, Localization.GetText (225));
		} else if (v == 3) {
			NotificationManager.CancelAll ();
		}
	}
	
	/// <summary>
	/// Schedules one local notification s seconds ahead with the app icon, a fixed title and tint.
	/// </summary>
	public void SetPush(int s, string t) { //Добавляет пуш со временем действия, текстом и значком приложения
		NotificationManager.SendWithAppIcon (TimeSpan.FromSeconds (s), "Your Life", t, new Color (0, 0.6f, 1), NotificationIcon.Message);
		Debug.Log ("Push: " + t + "\nTime: " + s);
	}
	
	/// <summary>
	/// Switching on schedules nothing at once, since code 1 is empty; notifications are set at the
	/// next save.
	/// </summary>
	public void ActivePush() {
		push = !push;
		if (push) {
			Push (1);
			PlayerPrefs.SetInt ("push", 1);
		} else {
			PlayerPrefs.SetInt ("push", 0);
		}
	}
	
	public void Quit() { //Закрыть игру
		Application.Quit ();
	}


	public void Main() { //Костыль для обновления меню во время паузы
	}
}
