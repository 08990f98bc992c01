// The host's scene list: what each scene of the game holds (no scene files exist, engine scenes are not written).
using System;
using UnityEngine;

public static class Scenes
{
	public const string LOADING = "LOADING";
	public const string CUTSCENE = "CUTSCENE";

	// Game components the code expects on the prefab masters that the stand-in makes as placeholders.
	static readonly System.Collections.Generic.Dictionary<string, Type> masters = new System.Collections.Generic.Dictionary<string, Type> {
		{ "boulderMaster", typeof(Boulder) }, { "carMaster", typeof(Car) }, { "sawBladeMaster", typeof(SawScript) },
		{ "cliffHangerMaster", typeof(CliffHangerScript) }, { "whaleSpoutMaster", typeof(WhaleSpoutScript) },
		{ "whaleJumpMaster", typeof(WhaleJumpScript) }, { "ghoulMaster", typeof(GhoulScript) },
		{ "arrowMaster", typeof(ArrowRotationScript) },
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
		EngineHost.RegisterScene(GlobalSettings.SCENE_MENU_B, () => Add<MenuScript_B>("MenuScript_B"));
		EngineHost.RegisterScene(GlobalSettings.SCENE_REDIRECT, () => Add<MainGameRedirection>("MainGameRedirection"));
		EngineHost.RegisterScene(LOADING, () => Add<LoadingSceneScript>("LoadingSceneScript"));
		EngineHost.RegisterScene(CUTSCENE, () => Add<CutsceneLoader>("CutsceneLoader"));
		EngineHost.RegisterScene(GlobalSettings.SCENE_ENDGAME, () => Add<EndGameScript>("EndGameScript"));
		EngineHost.RegisterScene(GlobalSettings.SCENE_INGAME, () => {
			Camera camera = Add<Camera>("mainCamera");
			camera.tag = "MainCamera";
			camera.orthographic = true;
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

	static void OnPlaceholder(string field, GameObject placeholder)
	{
		Type script;
		if (masters.TryGetValue(field, out script))
			placeholder.AddComponent(script);
		if (field == "theSkater") {
			foreach (string point in new[] { "LeftPoint", "HeadPoint", "MidPoint" })
				new GameObject(point).transform.parent = placeholder.transform;
		}
	}
}
