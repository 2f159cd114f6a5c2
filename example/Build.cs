using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene builders use: objects, components, placeholder sprites, TextAssets, and serialized
/// fields set the way Unity's loader sets them (private ones too).
/// </summary>
static class Build
{
	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name, parent != null && parent.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, float x, float y)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>Adds T and sets its fields from name, value pairs.</summary>
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		T c = go.AddComponent<T>();
		SetAll(c, fields);
		return c;
	}

	public static void SetAll(object target, params object[] fields)
	{
		for (int i = 0; i < fields.Length; i += 2)
			Set(target, (string)fields[i], fields[i + 1]);
	}

	public static void Set(object target, string field, object value)
	{
		FieldInfo f = null;
		for (Type t = target.GetType(); f == null && t != null; t = t.BaseType)
			f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
		if (f == null)
			throw new ArgumentException(target.GetType().Name + " has no field " + field);
		if (value is Array a && f.FieldType.IsArray && a.GetType() != f.FieldType)
		{
			Array typed = Array.CreateInstance(f.FieldType.GetElementType(), a.Length);
			Array.Copy(a, typed, a.Length);
			value = typed;
		}
		f.SetValue(target, value);
	}

	/// <summary>A value of a serializable type nested in owner (a struct or class the inspector shows).</summary>
	public static object Nested(Type owner, string type, params object[] fields)
	{
		object o = Activator.CreateInstance(owner.GetNestedType(type, BindingFlags.Public | BindingFlags.NonPublic), true);
		SetAll(o, fields);
		return o;
	}

	public static Text Txt(string name, GameObject parent, string text)
	{
		return Add<Text>(Obj(name, parent), "text", text);
	}

	public static Image Img(string name, GameObject parent, Sprite sprite = null)
	{
		return Add<Image>(Obj(name, parent), "sprite", sprite);
	}

	/// <summary>A GameObject with a SpriteRenderer showing a blank placeholder sprite.</summary>
	public static SpriteRenderer Spr(string name, GameObject parent, string sprite, float x = 0, float y = 0)
	{
		return Add<SpriteRenderer>(Obj(name, parent, x, y), "sprite", new Sprite(sprite));
	}

	public static Sprite[] Sprites(params string[] names)
	{
		return Array.ConvertAll(names, n => new Sprite(n));
	}

	public static AudioSource Audio(GameObject go)
	{
		return go.AddComponent<AudioSource>();
	}

	/// <summary>An AudioRandom on its own GameObject, with its AudioSource and clips.</summary>
	public static AudioRandom AudioRandom(string name, GameObject parent, params string[] clips)
	{
		GameObject go = Obj(name, parent);
		Audio(go);
		return Add<AudioRandom>(go, "audioCont", Array.ConvertAll(clips, n => new AudioClip(n)));
	}

	public static TextAsset Json(string file)
	{
		return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)));
	}

	/// <summary>Keys as time, value pairs.</summary>
	public static AnimationCurve Curve(params float[] pairs)
	{
		Keyframe[] keys = new Keyframe[pairs.Length / 2];
		for (int i = 0; i < keys.Length; i++)
			keys[i] = new Keyframe(pairs[2 * i], pairs[2 * i + 1]);
		return new AnimationCurve(keys);
	}

	public static Animator Anim(GameObject go, params (string state, float length, (float, string)[] events)[] clips)
	{
		Animator a = go.AddComponent<Animator>();
		foreach (var c in clips)
			a.AddClip(c.state, c.length, c.events);
		return a;
	}

	public static (string, float, (float, string)[]) Clip(string state, float length, params (float, string)[] events)
	{
		return (state, length, events);
	}

	/// <summary>A prefab: made out of the scene, never updated nor found; Instantiate clones it.</summary>
	public static GameObject Prefab(string name, float lifeTime)
	{
		GameObject go = new GameObject(name);
		Runtime.MakePrefab(go);
		if (lifeTime > 0)
			Add<SelfDestruct>(go, "lifeTime", lifeTime);
		return go;
	}

	/// <summary>A UiPanel named UiPanel+name whose base object holds the given texts.</summary>
	public static UiPanel Panel(string name, GameObject parent, out GameObject goBase, params string[] texts)
	{
		GameObject go = Obj("UiPanel" + name, parent);
		goBase = Obj("Pnl" + name, go);
		for (int i = 0; i < texts.Length; i += 2)
			Txt(texts[i], goBase, texts[i + 1]);
		return Add<UiPanel>(go, "goBase", goBase);
	}

	/// <summary>Camera, PlayerData and the SceneTransistor with its fader: every scene has them.</summary>
	public static SceneTransistor Common()
	{
		Obj("Camera").AddComponent<Camera>();
		Obj("PlayerData").AddComponent<PlayerData>();
		GameObject go = Obj("SceneTransistor");
		Animator fader = Anim(go, Clip("In", 0.5f), Clip("Out", 0.5f, (0.5f, "GoToNextScene")));
		return Add<SceneTransistor>(go, "animFader", fader);
	}

	public static GameObject Canvas()
	{
		return new GameObject("Canvas", typeof(RectTransform));
	}

	public static GoogleAds Ads(bool isShowBanner)
	{
		object ids = Nested(typeof(GoogleAds), "AdUnitId", "BannerId", "banner", "InterstitialId", "interstitial");
		return Add<GoogleAds>(Obj("GoogleAds"), "android", ids, "iOS", ids, "isShowBanner", isShowBanner);
	}
}
