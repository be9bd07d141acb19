/*
 * Holds the scene builders and the helpers they share. Register maps each scene name to a builder
 * and builds the tutorial page resources once. Each builder creates its top objects through Root,
 * which keeps them inactive and lists the active ones in roots. Children are attached with Obj,
 * and the builder ends with ActivateRoots, which switches the listed roots on and empties the
 * list. Because roots is shared, a builder that does not call ActivateRoots would leave its
 * objects to be switched on by the next scene.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes as their scene files would hold them: objects, components and the fields set on them.
// UI objects sit on layer 5 and are seen by an orthographic camera mapping one pixel to one world unit.
public static partial class Scenes
{
	public const int UI_LAYER = 5;
	const int ZOMBIE_LAYER = 12;

	/// <summary>
	/// This list is filled by one scene builder at a time and emptied by ActivateRoots.
	/// </summary>
	static readonly List<GameObject> roots = new List<GameObject>();
	static bool buttonEffects;

	public static void Register()
	{
		Driver.AddScene("Loader", Loader);
		Driver.AddScene("Menu", Menu);
		Driver.AddScene("Game", Game);
		Driver.AddScene("LoaderExample", LoaderExample);
		Driver.AddScene("MenuSceneExample", MenuSceneExample);
		Driver.AddScene("AdManagerDebug", AdManagerDebugScene);
		// The tutorial pages are built once, here at registration, rather than each time a scene
		// loads.
		TutorialPages();
	}

	// ---- objects ----

	// A top object of the scene, built inactive and switched on (if active) when the scene is complete.
	static GameObject Root(string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		// Because the object is inactive while its components are added, Unity does not wake those
		// components until ActivateRoots runs.
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, z);
		// Roots built with active = false are not listed, so they stay off unless added later, as
		// Game does with its GameController.
		if (active) roots.Add(go);
		return go;
	}

	static GameObject UIRoot(string name, float y = 0, bool active = true)
	{
		GameObject go = Root(name, 0, y, 0, active);
		go.layer = UI_LAYER;
		return go;
	}

	static void ActivateRoots()
	{
		foreach (GameObject go in roots) go.SetActive(true);
		roots.Clear();
	}

	static GameObject Obj(GameObject parent, string name, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var go = new GameObject(name);
		// With worldPositionStays false, the x, y, z values passed in are offsets from the parent.
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		// The layer is copied from the parent when the child is created, so UIRoot has to set its
		// layer before any children are added.
		go.layer = parent.layer;
		go.SetActive(active);
		return go;
	}

	static T Art<T>(string path) where T : UnityEngine.Object => Resources.Load<T>(path);

	static T[] Arts<T>(string path, int n) where T : UnityEngine.Object
	{
		var r = new T[n];
		// For example, Arts("voice/win", 2) loads voice/win1 and voice/win2.
		for (int i = 0; i < n; i++) r[i] = Art<T>(path + (i + 1));
		return r;
	}

	static AnimationClip Clip(string path, float length)
	{
		AnimationClip c = Art<AnimationClip>(path);
		c.length = length;
		return c;
	}

	static AnimationCurve Curve(params float[] tv)
	{
		var k = new Keyframe[tv.Length / 2];
		// The values are read as time/value pairs, and an odd final value is dropped. For example,
		// Curve(0, 1, 1, 0.25) gives the keys (0, 1) and (1, 0.25).
		for (int i = 0; i < k.Length; i++) k[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
		return new AnimationCurve(k);
	}

	// ---- UI pieces ----

	static Camera UICamera(float y = 0)
	{
		GameObject go = Root("UICamera", 0, y, -100);
		go.layer = UI_LAYER;
		var cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		// With a half-height of 360, the camera sees 720 units vertically, one unit per pixel on a
		// 720-pixel-high screen.
		cam.orthographicSize = 360;
		cam.cullingMask = 1 << UI_LAYER;
		// Depth 1 draws this camera over cameras with a lower depth.
		cam.depth = 1;
		// Touches are taken only from colliders on the UI layer.
		go.AddComponent<STouchSCamController>().touchLayers = 1 << UI_LAYER;
		go.AddComponent<UICam>();
		return cam;
	}

	static TextMesh Tm(GameObject go, string text = "")
	{
		var t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static GameObject Say(GameObject go, LocalizedString s)
	{
		go.AddComponent<GetLocalizedString>().text = s;
		return go;
	}

	static TextMesh Text(GameObject p, string name, float x, float y, string text = "", bool active = true) => Tm(Obj(p, name, x, y, 0, active), text);

	static GameObject Label(GameObject p, string name, float x, float y, LocalizedString s) => Say(Obj(p, name, x, y), s);

	static Text UIText(GameObject p, string name, float x, float y, string text = "", bool active = true)
	{
		var t = Obj(p, name, x, y, 0, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static SpriteRenderer Sprite(GameObject p, string name, float x = 0, float y = 0, string art = null, bool active = true)
	{
		var r = Obj(p, name, x, y, 0, active).AddComponent<SpriteRenderer>();
		// When no art path is given, the sprite is loaded from "ui/" plus the object's name; for
		// example, "OfferIcon" loads ui/OfferIcon.
		r.sprite = Art<Sprite>(art ?? "ui/" + name);
		return r;
	}

	static BoxCollider Box(GameObject go, float w, float h, float d = 1, float cy = 0, float cz = 0, bool trigger = false)
	{
		var b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, d);
		// The box is centred on x 0, with only its height and depth offsets chosen.
		b.center = new Vector3(0, cy, cz);
		b.isTrigger = trigger;
		return b;
	}

	// A touchable button sending `method` to `target` when tapped, as the panes' ...Click methods expect.
	static GameObject Button(GameObject p, string name, float x, float y, MonoBehaviour target, string method, float w = 220, float h = 60)
	{
		GameObject go = Obj(p, name, x, y);
		Box(go, w, h);
		// Both button kinds are handled through the ButtonWithEvent type.
		ButtonWithEvent b = buttonEffects ? go.AddComponent<ButtonWithEffect>() : go.AddComponent<ButtonWithEvent>();
		b.target = target;
		b.method = method;
		return go;
	}

	static GameObject Button(GameObject p, string name, float x, float y, MonoBehaviour target, string method, LocalizedString label, float w = 220, float h = 60) =>
		Say(Button(p, name, x, y, target, method, w, h), label);

	// A popup over the panes: nearer the camera, with a full-screen collider taking the taps meant for what is behind it.
	static GameObject Popup(GameObject p, string name, float z)
	{
		GameObject go = Obj(p, name, 0, 0, z, false);
		// The blocker lies at local z 2, behind the popup's own buttons at z 0 but in front of the
		// panes at z 0 beneath the popup.
		Box(Obj(go, name + "Blocker", 0, 0, 2), 1280, 720);
		return go;
	}

	/// <summary>
	/// The target is the first MonoBehaviour found on the pane.
	/// </summary>
	static GameObject BackButton(GameObject pane, string name) => Button(pane, name, -540, -320, pane.GetComponent<MonoBehaviour>(), "HardwareBackAction", LocalizedString.BackButtonText, 160);

	// ---- parts shared by scenes ----

	static AudioControl Audio()
	{
		GameObject go = Root("Audio");
		var a = go.AddComponent<AudioControl>();
		// Each public AudioSource field gets its own AudioSource on this object, and each
		// AudioClip field is loaded from "sound/" plus the field's name.
		foreach (FieldInfo f in typeof(AudioControl).GetFields())
		{
			if (f.FieldType == typeof(AudioSource)) f.SetValue(a, go.AddComponent<AudioSource>());
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(a, Art<AudioClip>("sound/" + f.Name));
		}
		// This requires AudioControl to have an AudioSource field named music, which the loop
		// above has just filled.
		a.music.loop = true;
		// The dialog field is not an AudioSource or an AudioClip, so the loop skips it and it is
		// built here.
		a.dialog = Obj(go, "Dialog").AddComponent<AudioDialog>();
		a.dialog.voice = a.dialog.gameObject.AddComponent<AudioSource>();
		a.dialog.intro = Arts<AudioClip>("voice/intro", 2);
		a.dialog.win = Arts<AudioClip>("voice/win", 2);
		a.dialog.gameOver = Arts<AudioClip>("voice/gameover", 2);
		a.dialog.resurrect = Arts<AudioClip>("voice/resurrect", 2);
		return a;
	}

	static void IconManager()
	{
		var im = Root("IconManager").AddComponent<DWIconManager>();
		foreach (FieldInfo f in typeof(DWIconManager).GetFields())
			if (f.FieldType == typeof(Sprite)) f.SetValue(im, Art<Sprite>("icons/" + f.Name));
		im.clothingSetIcons = Arts<Sprite>("icons/clothing", 13);
		im.specialOfferIcons = Arts<Sprite>("icons/offer", 10);
	}

	static DWSpecialOfferPopup SpecialOfferPopup(GameObject ui)
	{
		GameObject go = Popup(ui, "SpecialOffer", -25);
		var so = go.AddComponent<DWSpecialOfferPopup>();
		Label(go, "OfferTitle", 0, 300, LocalizedString.SpecialOfferTitle);
		so.offerSubtitle = Text(go, "OfferSubtitle", 0, 220);
		so.offerIcon = Sprite(go, "OfferIcon", 0, 100);
		so.description = Text(go, "OfferDescription", 0, 0);
		so.realPrice = Text(go, "OfferPrice", 0, -100);
		Button(go, "OfferPrevButton", -500, 0, so, "PrevOffer", 120);
		Button(go, "OfferNextButton", 500, 0, so, "NextOffer", 120);
		Button(go, "OfferBuyButton", 0, -200, so, "BuyClick", LocalizedString.BuyText);
		Button(go, "OfferBackButton", 540, 300, so, "BackClick", LocalizedString.BackButtonText, 160);
		return so;
	}

	// The tutorial's pages, loaded by TutorialManager from Resources "tutorial/": 0-4 in the run, 5-17 the menu walkthrough.
	static void TutorialPages()
	{
		var pages = new List<LocalizedString[]>
		{
			new[] { LocalizedString.tutorial_0_header_1, LocalizedString.tutorial_0_header_2, LocalizedString.tutorial_0_info },
			new[] { LocalizedString.tutorial_1_header_1, LocalizedString.tutorial_1_header_2, LocalizedString.tutorial_1_info },
			new[] { LocalizedString.tutorial_2_header_1, LocalizedString.tutorial_2_header_2, LocalizedString.tutorial_2_info },
			new[] { LocalizedString.tutorial_3_header_1, LocalizedString.tutorial_3_header_2, LocalizedString.tutorial_3_info },
			new[] { LocalizedString.tutorial_4_header_1, LocalizedString.tutorial_4_header_2, LocalizedString.tutorial_4_info },
		};
		// These pages take consecutive entries after tutorial_5_info; for example, page 7 gets
		// tutorial_5_info + 2. That makes 18 pages, numbered 0 to 17.
		for (int i = 5; i <= 16; i++) pages.Add(new[] { LocalizedString.tutorial_5_info + (i - 5) });
		pages.Add(new[] { LocalizedString.tutorial_17_header_1, LocalizedString.tutorial_17_header_2, LocalizedString.tutorial_17_info });
		for (int i = 0; i < pages.Count; i++)
		{
			GameObject page = Driver.Prefab("TutorialPage" + i);
			page.layer = UI_LAYER;
			for (int j = 0; j < pages[i].Length; j++)
				Label(page, "Tutorial" + i + (j < pages[i].Length - 1 ? "Header" + (j + 1) : "Info"), 0, 200 - 100 * j, pages[i][j]);
			// The menu walkthrough's pages (5 on) take the tap that turns them, in front of the menu and its popups.
			if (i >= 5) Box(Obj(page, "Tutorial" + i + "Blocker", 0, 0, -50), 1280, 720);
			// Each page is stored as the resource "tutorial/" plus its index.
			Driver.AddResource("tutorial/" + i, page);
		}
	}
}
