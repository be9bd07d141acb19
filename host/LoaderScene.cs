/*
 * Builds the Loader scene: a UI camera, the tagline labels, an inactive privacy policy panel made
 * of uGUI text, buttons, a scroll view and a paragraph prefab, and an AppLoader that is given that
 * panel.
 */
using MIVEFEN.Other.Info;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The first scene: the load screen with its progress renderer and the privacy policy popup; it goes on to Menu.
	static void Loader()
	{
		UICamera();
		Root("KeepAppOn").AddComponent<KeepAppOn>();
		GameObject ui = UIRoot("LoaderUI");
		Label(ui, "Tagline", 0, 100, LocalizedString.LoaderTaglineQuote);
		Label(ui, "TaglineAuthor", 0, 40, LocalizedString.LoaderTaglineAuthor);

		// The panel is inactive and not in roots, so it stays off after ActivateRoots; AppLoader
		// reaches it through privacyPolicy.
		GameObject go = Obj(ui, "PrivacyPolicy", 0, 0, -20, false);
		go.AddComponent<RectTransform>();
		var pp = go.AddComponent<PrivacyPolicy>();
		pp.initialTextObject = UIText(go, "PolicyText", 0, 150, "Please read and accept our privacy policy.");
		pp.errorTextObject = UIText(go, "PolicyError", 0, 100, "", false);
		pp.startButton = UIText(go, "ReadPolicyButton", 0, -150, "READ THE POLICY").gameObject.AddComponent<UnityEngine.UI.Button>();
		// The read button calls pp.Show through uGUI's onClick, while the accept button sends
		// "Close" through ButtonWithEvent.
		pp.startButton.onClick.AddListener(pp.Show);
		pp.progressBar = Obj(go, "PolicyDownload", 0, 0, 0, false).AddComponent<Scrollbar>();
		pp.contentRect = Obj(go, "PolicyContent", 0, 0, 0, false).AddComponent<RectTransform>();
		pp.contentRect.sizeDelta = new Vector2(1000, 400);
		pp.stoppableScroll = Obj(go, "PolicyScrollView").AddComponent<StoppableScroll>();
		// The scroll view and the policy share one content rect, 1000 × 400.
		pp.stoppableScroll.content = pp.contentRect;
		pp.stoppableScroll.horizontal = false;
		pp.scroll = Obj(go, "PolicyScrollbar", 0, 0, 0, false).AddComponent<Scrollbar>();
		GameObject paragraph = Driver.Prefab("PolicyParagraph");
		paragraph.AddComponent<Text>();
		paragraph.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 100);
		pp.paragraphPrefab = paragraph;
		// The accept button's label is a TextMesh reading "ACCEPT".
		Tm(Button(go, "AcceptButton", 0, -250, pp, "Close"), "ACCEPT");

		GameObject loader = Root("AppLoader");
		var al = loader.AddComponent<AppLoader>();
		al.bgProgressRenderer = Obj(loader, "LoadingProgress", 0, -300).AddComponent<MeshRenderer>();
		al.privacyPolicy = pp;
		ActivateRoots();
	}
}
