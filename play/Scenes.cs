// The host's scene list: what each scene of the game holds (no scene files exist, engine scenes are not written).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	public const string LOADING = "LOADING";
	public const string CUTSCENE = "CUTSCENE";

	// Game components the code expects on the prefab masters that the stand-in makes as placeholders.
	static readonly Dictionary<string, Type> masters = new Dictionary<string, Type> {
		{ "boulderMaster", typeof(Boulder) }, { "carMaster", typeof(Car) }, { "sawBladeMaster", typeof(SawScript) },
		{ "cliffHangerMaster", typeof(CliffHangerScript) }, { "whaleSpoutMaster", typeof(WhaleSpoutScript) },
		{ "whaleJumpMaster", typeof(WhaleJumpScript) }, { "ghoulMaster", typeof(GhoulScript) },
		{ "arrowMaster", typeof(ArrowRotationScript) },
	};

	// The obstacles' hit boxes, from the rects the code keeps beside its collider tests; a cliff hanger fills its tile.
	static readonly Dictionary<string, Vector3> colliderSizes = new Dictionary<string, Vector3> {
		{ "sawBladeMaster", new Vector3(12f, 18f, 1f) }, { "ghoulMaster", new Vector3(12f, 18f, 1f) }, { "carMaster", new Vector3(16f, 8f, 1f) },
		{ "whaleJumpMaster", new Vector3(8f, 30f, 1f) }, { "cliffHangerMaster", new Vector3(GlobalSettings.tileWidth, GlobalSettings.tileHeight, 1f) },
	};

	public static void RegisterAll()
	{
		EngineHost.PlaceholderCreated -= OnPlaceholder;
		EngineHost.PlaceholderCreated += OnPlaceholder;
		EngineHost.RegisterScene(GlobalSettings.SCENE_MENU_A, () => {
			Add<MenuScript_A>("MenuScript_A");
			Add<AdBannerScript>("AdBanner");
			Add<IpadRotation>("IpadRotation");
			Add<MeshRenderer>("mainMenuBackImage").gameObject.AddComponent<BackImageJitter>();
		});
		// As in the scene, the masters the grid and badges are cloned from sit under masterControlsParent, which the menu hides.
		EngineHost.RegisterScene(GlobalSettings.SCENE_MENU_B, () => menuBMasters = Add<MenuScript_B>("MenuScript_B").masterControlsParent = new GameObject("masterControlsParent").transform);
		EngineHost.RegisterScene(GlobalSettings.SCENE_REDIRECT, () => Add<MainGameRedirection>("MainGameRedirection"));
		EngineHost.RegisterScene(LOADING, () => Add<LoadingSceneScript>("LoadingSceneScript"));
		EngineHost.RegisterScene(CUTSCENE, () => Add<CutsceneLoader>("CutsceneLoader"));
		EngineHost.RegisterScene(GlobalSettings.SCENE_ENDGAME, () => {
			Add<Camera>("endgameCamera").tag = "MainCamera";
			EndGameScript credits = Add<EndGameScript>("EndGameScript");
			// The credits' texts are children of the part that scrolls.
			Transform scroll = credits.scrollingTextParent = new GameObject("scrollingTextParent").transform;
			credits.textTitle = CreditsText("textTitle", scroll);
			credits.textBody = CreditsText("textBody", scroll);
			credits.textTitleShadow = CreditsText("textTitleShadow", scroll);
			credits.textBodyShadow = CreditsText("textBodyShadow", scroll);
		});
		EngineHost.RegisterScene(GlobalSettings.SCENE_INGAME, () => {
			Camera camera = Add<Camera>("mainCamera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0f, 0f, -10f);
			Add<LevelSetup>("LevelSetup");
			SkaterControl skater = Add<SkaterControl>("SkaterControl");
			skater.mainCameraActualCamera = camera;
			skater.mainCamera = camera.transform;
			MeshRenderer flag = Add<MeshRenderer>("animatedFlag");
			flag.sharedMaterial = new Material((Shader)null);
			flag.gameObject.AddComponent<AnimatingObject>().animationFrames = new int[] { 0, 1, 2, 3 };
			Add<EditorTile>("editorTile").SetTileID(1);
		});
	}

	public static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static Transform menuBMasters;

	static Transform CreditsText(string name, Transform parent)
	{
		Transform text = Add<MeshRenderer>(name).transform;
		text.gameObject.AddComponent<TextMesh>();
		text.parent = parent;
		return text;
	}

	static void OnPlaceholder(string field, GameObject placeholder)
	{
		if (EngineHost.CurrentScene == GlobalSettings.SCENE_MENU_B && (field.Contains("_MASTER") || field.EndsWith("Master")))
			placeholder.transform.parent = menuBMasters;
		if (EngineHost.CurrentScene == GlobalSettings.SCENE_MENU_B && field == "levelSelectButtonHighlighted")
			placeholder.transform.position += Vector3.forward; // the glow stands behind the button it frames
		Type script;
		if (masters.TryGetValue(field, out script))
			placeholder.AddComponent(script);
		Vector3 size;
		if (colliderSizes.TryGetValue(field, out size))
			placeholder.GetComponent<BoxCollider>().size = size;
		if (field == "theSkater") {
			// The rider stands in front of the course, so its rays along +z reach the obstacles' colliders.
			placeholder.transform.position = new Vector3(0f, 0f, -2f);
			foreach (string point in new[] { "LeftPoint", "HeadPoint", "MidPoint" }) {
				Transform child = new GameObject(point).transform;
				child.parent = placeholder.transform;
				child.localPosition = new Vector3(point == "LeftPoint" ? -GlobalSettings.skaterWidth / 2 : 0f, (point == "HeadPoint" ? 1 : -1) * GlobalSettings.skaterHeight / 2, 0f);
			}
		}
	}
}
