// The host's part of Unity's player: builds each scene and the prefabs in code, with the objects the game's scripts
// look up by tag, name or inspector field. Art and sounds are blank placeholders; positions come from the numbers
// in the scripts (exits at x 0 and 20, enemies from x 22, defence lines at x 2-3 and 17-18, aiming 2-18).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Senaryo, Harita and Menu have their own builders, and every other name builds a battle.
	/// </summary>
	public static readonly string[] Names = { "Senaryo", "Harita", "Menu", "sehir0", "sehir1", "sehir2", "sehir3", "sehir4", "sehir5", "sehir6", "sehir7", "sehir8", "sehir9" };

	/// <summary>
	/// Root of the placeholder objects. It is made again at the start of each Build, so Blank
	/// always has a parent in the current scene.
	/// </summary>
	static Transform blanks;

	public static void Build(string name)
	{
		// "_bos" is created before the scene so that FillBlanks can parent placeholders under it.
		blanks = Obj("_bos").transform;
		if (name == "Senaryo") Senaryo();
		else if (name == "Harita") Harita();
		else if (name == "Menu") Menu();
		else Battle();
		// ToList takes a snapshot of the scripts before FillBlanks starts adding objects and
		// components. Components that Blank adds are therefore not filled in turn.
		foreach (var b in Engine.SceneObjects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList()) FillBlanks(b);
		Engine.log("loaded " + name);
	}

	// ---------------------------------------------------------------- helpers

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		var g = new GameObject(name);
		// The parent is set before the position, so x, y and z are world coordinates even for
		// children.
		if (parent != null) g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }

	static UILabel Label(Transform parent, string name, string text = "")
	{
		var l = Add<UILabel>(Obj(name, parent));
		l.text = text;
		return l;
	}

	static UISprite Sprite(Transform parent, string name, string sprite = "", bool enabled = true)
	{
		var s = Add<UISprite>(Obj(name, parent));
		s.spriteName = sprite;
		s.enabled = enabled;
		return s;
	}

	static Animation Anim(GameObject g, params string[] clips)
	{
		var a = Add<Animation>(g);
		// Each named clip state is given a length of 1 second.
		foreach (string c in clips) a[c].length = 1;
		return a;
	}

	static GameObject Box(GameObject g, Vector3 size)
	{
		Add<BoxCollider>(g).size = size;
		return g;
	}

	static SphereCollider Sphere(GameObject g, float radius, bool enabled = true)
	{
		var c = Add<SphereCollider>(g);
		c.radius = radius;
		c.enabled = enabled;
		return c;
	}

	static GameObject Hidden(Component c)
	{
		c.gameObject.SetActive(false);
		return c.gameObject;
	}

	static GameObject Loading() { return Hidden(Label(null, "loading", "Loading")); }

	/// <summary>
	/// Each scene gets a SoundManager object whose AudioSource holds a placeholder clip named after
	/// the argument.
	/// </summary>
	static GameObject Sound(string clip)
	{
		var g = Obj("SoundManager");
		Add<AudioSource>(g).clip = new AudioClip(clip);
		Add<SoundManager>(g);
		return g;
	}

	/// <summary>Gives every unassigned inspector field of a game script a blank object named after the field.</summary>
	static void FillBlanks(MonoBehaviour b)
	{
		// Only scripts from the game's own assembly, the one holding OyunYoneticisi, are filled,
		// so engine components are left alone.
		if (b.GetType().Assembly != typeof(OyunYoneticisi).Assembly) return;
		foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			// Fields marked HideInInspector and the field dusmanST are never filled.
			if (f.IsDefined(typeof(HideInInspector), false) || f.Name == "dusmanST") continue;
			if (f.FieldType.IsArray)
			{
				// Null arrays are skipped, and only null elements of existing arrays are filled.
				// Element 2 of a field named x gets an object named "x2".
				var arr = f.GetValue(b) as Array;
				if (arr == null) continue;
				for (int i = 0; i < arr.Length; i++)
					if (arr.GetValue(i) as Object == null) arr.SetValue(Blank(f.FieldType.GetElementType(), f.Name + i), i);
			}
			else if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(b) as Object == null)
				f.SetValue(b, Blank(f.FieldType, f.Name));
		}
	}

	/// <summary>Points an editor helper's fields at the buildings of the same name, and leaves it disabled.</summary>
	static void Wire(MonoBehaviour helper, Transform root)
	{
		// The helper is disabled first. Only fields of type GameObject are matched.
		helper.enabled = false;
		foreach (FieldInfo f in helper.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			// Only direct children of root are searched, using the field name with "PRF" removed:
			// a field kale01PRF gets child kale01. When no child matches, the field keeps its
			// value.
			var bina = root.Cast<Transform>().FirstOrDefault(t => t.name == f.Name.Replace("PRF", ""));
			if (bina != null) f.SetValue(helper, bina.gameObject);
		}
	}

	static object Blank(Type t, string name)
	{
		// A GameObject placeholder starts inactive, while a Transform or component placeholder
		// gets an active object. Any other Object type returns null, which leaves the field unset.
		if (t == typeof(AudioClip)) return new AudioClip(name);
		if (t == typeof(GameObject)) return Obj(name, blanks, active: false);
		if (t == typeof(Transform)) return Obj(name, blanks).transform;
		if (typeof(Component).IsAssignableFrom(t)) return Obj(name, blanks).AddComponent(t);
		return null;
	}

	// ---------------------------------------------------------------- prefabs

	/// <summary>Registers the prefabs that Resources.Load and the inspector name, and the message box sounds.</summary>
	public static void RegisterAssets()
	{
		// Returns when any asset is already registered, so assets are built only once per process.
		if (Engine.assets.Count > 0) return;
		// The prefab objects are created while Engine.building is true, and it is cleared after
		// the last one.
		Engine.building = true;
		foreach (string s in new[] { "click", "alert", "warning", "stars" }) Engine.assets["Sounds/" + s] = new AudioClip(s);
		// Odd k makes an "S" friend with Dost and even k a "V" defender with Savunma. Each k also
		// makes an enemy with the same suffix, marked DUV for "V". For example, k=4 gives DO_04_V
		// and DU_04_V; {0:00} pads k to two digits.
		for (int k = 1; k <= 11; k++)
		{
			string kind = k % 2 == 1 ? "S" : "V";
			Engine.Asset(string.Format("DO_{0:00}_{1}", k, kind), kind == "S" ? Dost(k) : Savunma(k));
			Engine.Asset(string.Format("DU_{0:00}_{1}", k, kind), Dusman(string.Format("DU_{0:00}_{1}", k, kind), "dusman", k, kind == "V"));
		}
		for (int k = 1; k <= 5; k++) Engine.Asset("UC_PR_0" + k, Ucan(k));
		// The boss uses rank k=10, so it gets karakterDerece 9, savunmaGucu 70 and saldiriGucu 13,
		// under the tag dusmanB.
		Engine.Asset("boss", Dusman("boss", "dusmanB", 10, false));
		for (int k = 1; k <= 3; k++) Engine.Asset("balon0" + k, Balon(k));
		Engine.Asset("isinlama", Isinlama());
		Engine.Asset("dondurucu", Dondurucu());
		Engine.building = false;
	}

	static GameObject Blast(string name, Transform parent, float seconds)
	{
		// An inactive child whose ParKanYoket gets the given number of seconds as sure.
		var g = Obj(name, parent, active: false);
		Add<ParKanYoket>(g).sure = seconds;
		return g;
	}

	/// <summary>
	/// Shared unit shape: a tagged root with a sphere of radius 1.5, a "mesh" child with clips
	/// yuru, savas and ol, and a "saglik" health bar 2 units up. The mesh animation and the bar
	/// come back through out parameters.
	/// </summary>
	static GameObject Body(string name, string tag, out Animation mesh, out SaglikCubuguSCR bar)
	{
		var g = Obj(name);
		g.tag = tag;
		Sphere(g, 1.5f);
		var m = Obj("mesh", g.transform);
		Add<SkinnedMeshRenderer>(m);
		mesh = Anim(m, "yuru", "savas", "ol");
		var s = Obj("saglik", g.transform, 0, 2, 0);
		Add<Renderer>(s);
		bar = Add<SaglikCubuguSCR>(s);
		return g;
	}

	static GameObject Dost(int k)
	{
		Animation mesh; SaglikCubuguSCR bar;
		var g = Body(string.Format("DO_{0:00}_S", k), "dost", out mesh, out bar);
		var ai = Add<DO_AI>(g);
		ai.DostM = mesh.transform; ai.SaglikCubugu = bar;
		// Stats grow with k: k=3 gives karakterDerece 2, savunmaGucu 35 and saldiriGucu 7.
		ai.hiz = 0.02f; ai.karakterDerece = k - 1; ai.savunmaGucu = 20 + 5 * k; ai.saldiriGucu = 4 + k;
		return g;
	}

	static GameObject Savunma(int k)
	{
		Animation mesh; SaglikCubuguSCR bar;
		var g = Body(string.Format("DO_{0:00}_V", k), "dostV", out mesh, out bar);
		var ai = Add<DV_AI>(g);
		ai.DostM = mesh.transform; ai.SaglikCubugu = bar;
		// Defenders get 20 more savunmaGucu than friends of the same k: k=4 gives 60 with
		// saldiriGucu 8.
		ai.hiz = 0.02f; ai.karakterDerece = k - 1; ai.savunmaGucu = 40 + 5 * k; ai.saldiriGucu = 4 + k;
		return g;
	}

	static GameObject Dusman(string name, string tag, int k, bool savunma)
	{
		Animation mesh; SaglikCubuguSCR bar;
		var g = Body(name, tag, out mesh, out bar);
		var ai = Add<DU_AI>(g);
		ai.DUV = savunma; ai.DusmanM = mesh.transform; ai.SaglikCubugu = bar;
		ai.dusmanMAT = mesh.GetComponent<SkinnedMeshRenderer>();
		ai.parKan = Add<ParticleSystem>(Obj("kan", g.transform));
		// Enemies have one less saldiriGucu than friends: k=5 gives savunmaGucu 45 and saldiriGucu
		// 8.
		ai.hiz = 0.02f; ai.karakterDerece = k - 1; ai.savunmaGucu = 20 + 5 * k; ai.saldiriGucu = 3 + k;
		return g;
	}

	static GameObject Ucan(int k)
	{
		Animation mesh; SaglikCubuguSCR bar;
		var g = Body("UC_PR_0" + k, "ucan", out mesh, out bar);
		var ai = Add<UCAN_AI>(g);
		ai.UcanM = mesh.transform; ai.pelvisTR = g.transform; ai.SaglikCubugu = bar;
		ai.parKan = Blast("kan", g.transform, 0.5f);
		// karakterDerece is k here, not k-1. The flyer's parKan is a Blast object, and saldiriGucu
		// is a fixed 5: k=2 gives savunmaGucu 15.
		ai.karakterDerece = k; ai.savunmaGucu = 5 + 5 * k; ai.saldiriGucu = 5;
		return g;
	}

	static GameObject Balon(int k)
	{
		var g = Obj("balon0" + k);
		Add<Renderer>(g);
		var b = Add<BalonHareket>(g);
		b.hiz = 0.04f;
		// The shell child starts inactive, half a unit below the balloon, with its sphere disabled
		// and a kinematic Rigidbody. gullePRF points at this child.
		var gulle = Obj("gulle", g.transform, 0, -0.5f, 0, false);
		gulle.tag = "balonGulle";
		Add<Renderer>(gulle);
		Sphere(gulle, 0.3f, false);
		Add<Rigidbody>(gulle).isKinematic = true;
		Add<BalonGulle>(gulle).gullePatlama = Blast("patlama", g.transform, 1);
		b.gullePRF = gulle;
		return g;
	}

	static GameObject Isinlama()
	{
		var g = Obj("isinlama");
		var s = Add<IsinlamaSCR>(g);
		// isinlamaAna points back at the prefab's own root.
		s.toplamSure = 4; s.kureCapi = 3; s.isinlamaAna = g;
		Sphere(Obj("isinlamaKuresi", g.transform), 1.5f);
		return g;
	}

	static GameObject Dondurucu()
	{
		var g = Obj("dondurucu");
		var s = Add<dondurucuKureSCR>(g);
		s.buzAna = g;
		var kure = Obj("buzKuresi", g.transform);
		Sphere(kure, 0.5f);
		s.buzKuresi = kure.transform;
		s.cevrePar = Add<ParticleSystem>(Obj("cevre", g.transform));
		return g;
	}

	// ---------------------------------------------------------------- scenes

	static void Senaryo()
	{
		Sound("muzik");
		var s = Add<Senaryo>(Obj("Senaryo"));
		var panel = Obj("senaryoPanel", null, active: false);
		s.senaryoObj = panel;
		s.senaryoAnim = Anim(panel, "senaryoOpen", "senaryoClose");
		s.nextLabel = Label(panel.transform, "NextLBL");
		// The four pages Sayfa1 to Sayfa4 start inactive under a panel that is itself inactive.
		s.senaryo = Enumerable.Range(1, 4).Select(i => Obj("Sayfa" + i, panel.transform, active: false)).ToArray();
		s.loadingObj = Loading();
	}

	static void Harita()
	{
		Sound("muzik");
		var h = Add<HaritaMenu>(Obj("HaritaMenu"));
		var harita = Obj("harita");
		h.haritaObj = harita;
		h.loadingObj = Loading();
		var uyari = Obj("uyari", harita.transform);
		h.uyariAnim = Anim(uyari, "popupOpen", "popupClose");
		h.uyariLabel = Label(uyari.transform, "uyariLBL");
		h.sagKagit = Obj("sagKagit", harita.transform).transform;
		h.solKagit = Obj("solKagit", harita.transform).transform;
		// Linear curves over one unit: opening rises from 0 to 1 and closing falls from 1 to 0.
		h.acilCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		h.kapanCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
		h.sancaklar = new UISprite[10]; h.sancakAnim = new Animation[10]; h.etiketler = new UILabel[10]; h.yollar = new GameObject[9];
		for (int i = 0; i < 10; i++)
		{
			h.sancaklar[i] = Sprite(harita.transform, "Sancak" + i);
			h.sancakAnim[i] = Anim(h.sancaklar[i].gameObject, "sancak");
			h.sancakAnim[i]["sancak"].wrapMode = WrapMode.Loop;
			h.etiketler[i] = Label(harita.transform, "Etiket" + i);
			// Yol i goes to index i-1, so Yol1 to Yol9 fill yollar[0..8], each starting hidden.
			if (i > 0) h.yollar[i - 1] = Hidden(Sprite(harita.transform, "Yol" + i, "yol"));
		}
	}

	static void MessageBox()
	{
		var g = Obj("MessageBox");
		Anim(g, "popupOpen", "popupClose");
		var popup = Obj("Popup", g.transform);
		foreach (string b in new[] { "ButtonOk", "ButtonCancel" }) Label(Obj(b, popup.transform, active: false).transform, "Text");
		Obj("Waiting", popup.transform, active: false);
		Label(popup.transform, "Text");
		Sprite(popup.transform, "Icon").gameObject.SetActive(false);
		// The MessageBox script is added after its Popup children, buttons, Waiting, Text and
		// Icon, already exist.
		Add<MessageBox>(g);
	}

	static Transform Place(string name, float x, float y, float z) { return Obj(name, null, x, y, z).transform; }

	static void Menu()
	{
		Sound("muzik");
		MessageBox();
		var ui = Obj("UI").transform;
		var m = Add<MenuScript>(Obj("MenuScript"));
		m.altinLBL = Label(ui, "menuAltinLBL");
		m.kristalLBL = Label(ui, "menuKristalLBL");
		var p = Add<Purchase>(Obj("Purchase"));
		// Purchase and MenuScript hold references to each other.
		p.menuScript = m; m.purchase = p;
		var altin = Obj("MagazaAltin", ui);
		p.magazaAltinAnim = Anim(altin, "popupOpen", "popupClose", "popupUpgrade");
		p.magazaAltinBtn1 = Label(altin.transform, "AltinFiyat1"); p.magazaAltinBtn2 = Label(altin.transform, "AltinFiyat2");
		p.magazaAltinBtn3 = Label(altin.transform, "AltinFiyat3"); p.magazaAltinBtn4 = Label(altin.transform, "AltinFiyat4");
		var kristal = Obj("MagazaKristal", ui);
		p.magazaKristalAnim = Anim(kristal, "popupOpen", "popupClose", "popupUpgrade");
		p.magazaKristalBtn1 = Label(kristal.transform, "KristalFiyat1"); p.magazaKristalBtn2 = Label(kristal.transform, "KristalFiyat2");
		p.magazaKristalBtn3 = Label(kristal.transform, "KristalFiyat3"); p.magazaKristalBtn4 = Label(kristal.transform, "KristalFiyat4");
		p.loading = Loading();

		// Buildings along x, each with a standing point in front and a look point on it.
		var binalar = new[] { "Havan", "Cadir", "Kale", "Kizkulesi", "Balon" };
		var dur = new Transform[5]; var bak = new Transform[5];
		for (int i = 0; i < 5; i++)
		{
			// Buildings sit at x -16, -8, 0, 8 and 16. Each has a standing point 8 units in front
			// at height 3 and a look point at its centre.
			float x = -16 + 8 * i;
			Box(Obj(binalar[i], null, x, 2, 0), new Vector3(5, 4, 5));
			dur[i] = Place(binalar[i] + "Dur", x, 3, -8);
			bak[i] = Place(binalar[i] + "Bak", x, 1, 0);
		}
		Box(Obj("arka", null, 0, 10, 30), new Vector3(100, 20, 1));
		Transform anaDur = Place("anaDur", 0, 5, -20), anaBak = Place("anaBak", 0, 0, 0);

		var rig = Obj("KameraMenu");
		var cam = Obj("Main Camera", rig.transform);
		cam.tag = "MainCamera";
		var km = Add<KameraMenu>(rig);
		km.myCamera = Add<Camera>(cam); km.camTransform = cam.transform;
		// KameraMenu's dondurucu and isinlama points are the Cadir and Kizkulesi transforms that
		// KameraLerp receives as cadir and kizKulesi.
		km.anaDur = anaDur; km.anaBak = anaBak; km.havanDur = dur[0]; km.havanBak = bak[0]; km.dondurucuDur = dur[1]; km.dondurucuBak = bak[1];
		km.kaleDur = dur[2]; km.kaleBak = bak[2]; km.isinlamaDur = dur[3]; km.isinlamaBak = bak[3]; km.balonDur = dur[4]; km.balonBak = bak[4];
		var kl = Add<KameraLerp>(Obj("KameraLerp"));
		kl._camera = km.myCamera;
		kl.anaDur = anaDur; kl.anaBak = anaBak; kl.havanDur = dur[0]; kl.havanBak = bak[0]; kl.cadirDur = dur[1]; kl.cadirBak = bak[1];
		kl.kaleDur = dur[2]; kl.kaleBak = bak[2]; kl.kizKulesiDur = dur[3]; kl.kizKulesiBak = bak[3]; kl.balonDur = dur[4]; kl.balonBak = bak[4];

		// The buildings' level variants, which the editor helpers gather and spread.
		var varyant = Obj("binalar").transform;
		// kale0 gets four variants (kale01 to kale04), and each other prefix gets three, all
		// inactive.
		foreach (string b in new[] { "kale0", "Havan0", "Balon0", "binaDon0", "binaIsin0", "Okcu0" })
			for (int i = 1; i <= (b == "kale0" ? 4 : 3); i++) Obj(b + i, varyant, active: false);
		Obj("kale01D", varyant, active: false);
		Obj("bulut1", Obj("BulutlAna", varyant).transform);
		Wire(Add<BinalariToplaMenu>(Obj("BinalariToplaMenu")), varyant);
		Wire(Add<BinalariYayMenu>(Obj("BinalariYayMenu")), varyant);
	}

	static void Battle()
	{
		Sound("muzik");
		MessageBox();
		var loading = Loading();
		// An inactive root for the arrow, shells and blasts that are handed to scripts as prefab
		// fields, kept out of play.
		var templates = Obj("_sablonlar", null, active: false).transform;

		var zAna = Obj("zAna");
		zAna.tag = "zAna";
		var oy = Add<OyunYoneticisi>(zAna);
		var sp = Add<Siparis>(zAna);
		var ac = Add<PanelAc>(zAna);

		var ses = Obj("sesAna");
		ses.tag = "sesAna";
		Add<AudioSource>(ses);
		Add<SesYoneticisi>(ses);

		var cikislar = Obj("cikislar");
		cikislar.tag = "cikislar";
		// Friends leave at x 0 and enemies at x 20, flyers at (22, 3) and balloons at (-4, 6.5).
		oy.dostCikisNoktasi = Obj("dostCikis", cikislar.transform, 0, 0, 0).transform;
		oy.dusmanCikisNoktasi = Obj("dusmanCikis", cikislar.transform, 20, 0, 0).transform;
		oy.ucanCikisNoktasi = Obj("ucanCikis", cikislar.transform, 22, 3, 0).transform;
		oy.balonCikisNoktasi = Obj("balonCikis", cikislar.transform, -4, 6.5f, 0).transform;
		Obj("_silinecekAsker", cikislar.transform).tag = "silinecekAskerTG";

		// This wall's CanYazdir is also handed to Siparis further down.
		var wall = Add<CanYazdir>(Box(Obj("duvarDusman", null, -1, 1, 0), new Vector3(1, 4, 10)));
		Add<CanYazdir>(Box(Obj("okcuDuvariCikis", null, 1.2f, 1, 0), new Vector3(0.2f, 4, 10)));
		// A tall, wide box at x 26, beyond the enemy exit.
		Add<Yokedici>(Box(Obj("yokedici", null, 26, 0, 0), new Vector3(2, 100, 40)));
		var zemin = Obj("zemin", null, 10, -0.5f, 0);
		Add<Renderer>(zemin);
		Box(zemin, new Vector3(60, 1, 60));

		// Scenery root, which the exits also clear.
		var sahne = Obj("sahne").transform;
		var yel = Add<Yeldegirmeni>(Obj("Yeldegirmeni", sahne, -6, 4, 6));
		yel.dY = new Vector3(0, 0, 1); yel.h = 2;
		var selale = Obj("Selale", sahne, 24, 2, 8);
		Add<Renderer>(selale);
		Add<Selale>(selale);
		var bulut = Obj("BulutlAna", sahne, 10, 15, 20);
		Add<Bulutlar>(bulut);
		Obj("bulut1", bulut.transform, 5, 15, 20);
		var yagmaci = Obj("yagmaci", sahne, 22, 0, 4);
		var ya = Anim(yagmaci, "yagmaci");
		ya["yagmaci"].length = 2; ya.playAutomatically = true;
		Add<YagmaciYoket>(yagmaci);
		sp.yagmaciPRF = Obj("yagmaciPRF", sahne, 22, 0, 3);
		Anim(sp.yagmaciPRF, "yagmaci")["yagmaci"].wrapMode = WrapMode.Loop;
		sp.yagmaciM = Obj("yagmaciM", sahne, 22, 0, 3);
		Anim(sp.yagmaciM, "yagmaci")["yagmaci"].wrapMode = WrapMode.Loop;
		oy.cilCilAltin = Obj("cilCilAltin", sahne, 0, 1, 0).transform;
		Add<CilCilAltin>(oy.cilCilAltin.gameObject);
		// These write straight into oy's arrays, which must already hold at least 4, 5 and 3
		// slots. Castle variants start inactive: friendly at x -3, enemy at x 23.
		for (int i = 0; i < 4; i++) oy.binaDostKale[i] = Obj("kale0" + (i + 1), sahne, -3, 0, 0, false);
		for (int i = 0; i < 5; i++) oy.binaDusmanKale[i] = Obj("DusmanKale0" + (i + 1), sahne, 23, 0, 0, false);
		for (int i = 0; i < 3; i++)
		{
			oy.binaOkcu[i] = Obj("binaOkcu0" + (i + 1), sahne, 1, 0, -3 - i, false);
			oy.binaDondurucu[i] = Obj("binaDon0" + (i + 1), sahne, -2, 0, 3, false);
			oy.binaIsinlama[i] = Obj("binaIsin0" + (i + 1), sahne, -2, 0, -5, false);
		}
		for (int i = 1; i <= 3; i++) Obj("Top0" + i, sahne, 21, 0, 0, false);
		Obj("binaTop", sahne, 21, 2, 0, false);
		// Both helpers see only direct children of sahne, matched by field name without "PRF".
		Wire(Add<BinalariTopla>(Obj("BinalariTopla", sahne)), sahne);
		Wire(Add<BinalariYay>(Obj("BinalariYay", sahne)), sahne);

		// Archers: the wall that sees enemies coming belongs to the first archer building.
		var okcuDuvari = Obj("okcuDuvari", oy.binaOkcu[0].transform, 10, 1, 0);
		Box(okcuDuvari, new Vector3(1, 4, 10));
		var okcu = Add<OkcuAI>(okcuDuvari);
		okcu.okcuMesh = Obj("okcu", oy.binaOkcu[0].transform, 1, 2, -1).transform;
		Anim(okcu.okcuMesh.gameObject, "okAt01");
		okcu.okCikis = Obj("okCikis", oy.binaOkcu[0].transform, 1, 2, 0).transform;
		var ok = Obj("ok", templates, active: false);
		ok.tag = "ok";
		Sphere(ok, 0.3f);
		Add<OkHareket>(ok);
		okcu.okPrf = ok.transform;

		// Enemy cannon, and the shell it clones.
		var top = Obj("dusmanTop", null, 21, 2, 0, false);
		top.tag = "dusmanTop";
		Anim(top, "topAtisAnim");
		var topScr = Add<DusmanTopSCR>(top);
		var gulle = Obj("dusmanGulle", templates, 20, 2.5f, 0);
		gulle.tag = "dusmanGulle";
		// The shell template has a hidden renderer, a disabled sphere and a kinematic Rigidbody of
		// mass 0.9.
		Add<Renderer>(gulle).enabled = false;
		Sphere(gulle, 0.1f, false);
		var gr = Add<Rigidbody>(gulle);
		gr.isKinematic = true; gr.mass = 0.9f;
		Add<DusmanGulle>(gulle).gullePatlama = Blast("gullePatlama", templates, 1);
		topScr.gullePRF = gulle;
		oy.dusmanTopGO = top;

		// Mortar building, its shell and aim helper.
		var havan = Obj("havan", null, 1, 0, 0);
		Anim(havan, "topAtisAnim");
		var hs = Add<HavanSCR>(havan);
		var hg = Obj("havanGulle", templates, 1, 2, 0);
		hg.tag = "havan";
		Add<Renderer>(hg);
		Sphere(hg, 0.3f);
		Add<Rigidbody>(hg).isKinematic = true;
		Add<Havan>(hg).havanPatlama = Blast("havanPatlama", templates, 1);
		hs.gullePRF = hg;
		sp.havanPRF = havan;
		sp.havanHedefeBak = Obj("havanHedefeBak", havan.transform, 1, 0, 0).transform;

		var hedef = Obj("hedefAlani", null, 10, 0.2f, 0);
		Add<Renderer>(hedef);
		Add<HedefAlaniHRK>(hedef);
		sp.hedefAlani = hedef.transform;
		// The loaded names match those registered in RegisterAssets.
		sp.bossPRF = (GameObject)Resources.Load("boss");
		sp.balonPRF = new[] { 1, 2, 3 }.Select(k => (GameObject)Resources.Load("balon0" + k)).ToArray();
		sp.isinlamaPRF = (GameObject)Resources.Load("isinlama");
		sp.dondurucuPRF = (GameObject)Resources.Load("dondurucu");
		sp.canYazdir = wall;

		// Camera rig: the container pans and tilts, the zoom child dollies, the camera shakes.
		var rig = Obj("kameraContainer", null, 10, 2, -12);
		var zoom = Obj("zoom", rig.transform, 10, 2, -12);
		var cam = Obj("Main Camera", zoom.transform, 10, 2, -12);
		rig.transform.rotation = Quaternion.Euler(20, 0, 0);
		cam.tag = "MainCamera";
		var ks = Add<KameraScript>(rig);
		ks.camMain = Add<Camera>(cam); ks.camTransform = cam.transform; ks.zoomTransform = zoom.transform;
		oy.cameraAnim = Anim(cam, "introAnim", "depremAnim");
		sp.cameraContainer = ks;

		// The battle UI.
		var gosterge = Obj("PanelGosterge").transform;
		oy.panelGosterge = gosterge.gameObject;
		oy.altinLBLKosede = Label(gosterge, "altinLBL"); oy.cristalLBL = Label(gosterge, "kristalLBL");
		oy.levelLBL = Label(gosterge, "levelLBL"); oy.komutanRutbeLBL = Label(gosterge, "rutbeLBL"); oy.sehirLBL = Label(gosterge, "sehirLBL");
		oy.dosKalSagSPR = Sprite(gosterge, "dostKaleSaglik"); oy.dusKalSagSPR = Sprite(gosterge, "dusmanKaleSaglik"); oy.levelSPR = Sprite(gosterge, "levelBar");
		// Ten rank sprites, rutbe0 to rutbe9, start disabled.
		for (int i = 0; i < 10; i++) oy.komutanFoto[i] = Sprite(gosterge, "komutanFoto" + i, "rutbe" + i, false);
		for (int i = 0; i < 4; i++) oy.parmaklar[i] = Hidden(Sprite(gosterge, "parmak" + i, "parmak"));
		for (int i = 0; i < 2; i++)
		{
			// Button i holds icon i and its alternate icon at i+2. The second button is also
			// savunmaBTN.
			var b = Obj(i == 0 ? "Dost01Btn" : "Dost02Btn", gosterge);
			oy.dostButonIkonSPR[i] = Sprite(b.transform, "ikon" + i);
			oy.dostButonIkonSPR[i + 2] = Sprite(b.transform, "ikonAlt" + i);
			sp.dostSpSPR[i] = Sprite(b.transform, "uretim" + i);
			sp.dostSpLBL[i] = Label(b.transform, "siparis" + i);
			sp.dostSpFYT[i] = Label(b.transform, "fiyat" + i);
			if (i == 1) oy.savunmaBTN = b;
		}
		string[] silahlar = { "BalonBtn", "IsinlamaBtn", "DondurucuBtn", "HavanBtn" };
		var spr = new UISprite[4]; var lbl = new UILabel[4]; var btn = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Weapon buttons start inactive. "BalonBtn" yields the sprite "BalonSPR" and the label
			// "BalonFiyat".
			btn[i] = Obj(silahlar[i], gosterge, active: false);
			spr[i] = Sprite(btn[i].transform, silahlar[i].Replace("Btn", "SPR"));
			lbl[i] = Label(btn[i].transform, silahlar[i].Replace("Btn", "Fiyat"));
		}
		oy.balonBTN = btn[0]; oy.isinBTN = btn[1]; oy.dondurBTN = sp.dondurBTN = btn[2]; oy.havanBTN = sp.havanBTN = btn[3];
		oy.balonSPR = sp.balonSPR = spr[0]; oy.isinlamaSPR = sp.isinlamaSPR = spr[1]; oy.dondurucuSPR = sp.dondurSPR = spr[2]; oy.havanSPR = sp.havanSPR = spr[3];
		sp.balonLBL = lbl[0]; sp.isinlamaLBL = lbl[1]; sp.dondurucuLBL = lbl[2]; sp.havanLBL = lbl[3];
		Obj("BtnPause", gosterge);
		oy.loadingObj = loading;

		var zafer = Obj("PanelZafer", null, active: false);
		// The victory panel starts inactive, and its open clip plays automatically.
		Anim(zafer, "popupOpen", "popupClose").playAutomatically = true;
		var pz = Add<PanelZaferSCR>(zafer);
		pz.altinLBL = Label(zafer.transform, "zaferAltinLBL"); pz.kristalLBL = Label(zafer.transform, "zaferKristalLBL"); pz.zaferLBL = Label(zafer.transform, "zaferLBL");
		pz.zaferSPR = Sprite(zafer.transform, "zaferSPR");
		pz.btnKarargah = Obj("BtnKarargah", zafer.transform); pz.btnSonraki = Obj("BtnSonraki", zafer.transform);
		pz.panelGosterge = gosterge.gameObject; pz.panelZafer = zafer; pz.loadingObj = loading;
		oy.panelZafer = zafer;

		var yenilgi = Obj("PanelYenilgi", null, active: false);
		Add<PanelYenilgi>(yenilgi).loadingObj = loading;
		Obj("BtnKarargah", yenilgi.transform); Obj("BtnYeniden", yenilgi.transform);
		Add<YenidenBaslat>(Label(yenilgi.transform, "yenidenLBL", "Retry").gameObject);
		oy.panelYenilgi = yenilgi;

		var pause = Add<PanelPause>(Obj("PanelPause"));
		pause.panelGosterge = gosterge.gameObject;
		pause.panelPause = Obj("pausePanel", pause.transform, active: false);
		foreach (string b in new[] { "BtnDevam", "BtnKarargah", "BtnHarita" }) Obj(b, pause.panelPause.transform);
		pause.loadingObj = loading;

		var ayar = Add<AyarlarBTNSCR>(Obj("Ayarlar"));
		// The sound-off sprite and the play sprite start disabled, the sound-on and pause sprites
		// enabled.
		ayar.sesAcik = Sprite(ayar.transform, "sesAcik"); ayar.sesKapali = Sprite(ayar.transform, "sesKapali", "", false);
		ayar.sesAna = ses;
		ayar.sesBTN = Obj("SesBtn", ayar.transform, active: false).transform; ayar.homeBTN = Obj("HomeBtn", ayar.transform, active: false).transform;
		ayar.altinBTN = Obj("AltinBtn", ayar.transform, active: false).transform; ayar.playBTN = Obj("PlayBtn", ayar.transform, active: false).transform;
		ayar.playSPR = Sprite(ayar.transform, "playSPR", "", false); ayar.pauseSPR = Sprite(ayar.transform, "pauseSPR");

		var ana = Add<AnaScr>(Obj("AnaScr"));
		ana.altinLBL = Label(ana.transform, "anaAltinLBL");
		// AnaScr and PanelAc get the same exit, sound and scenery roots.
		ana.Cikislar = ac.Cikislar = cikislar; ana.SesAna = ac.SesAna = ses; ana.SahneAna = ac.SahneAna = sahne.gameObject;
		ana.bulutObj = bulut;
	}
}
