using UnityEngine;

public partial class SkaterControl
{
	// World units per atlas pixel for the HUD quads; the atlas is 512 pixels square.
	private float guiPixelSize = 0.07f;
	private float guiAtlasWidth = 512f;

	/// <summary>
	/// Builds the HUD quads under inGameGuiParent and fills the GUI_ transforms and joystickKnobCenter.
	/// The parent is first lined up with the camera, as every later move of it does, so the corner
	/// positions stay on screen. Only the pause button gets a collider, for CheckButtonHit.
	/// </summary>
	void CreateGeneratedSprites()
	{
		inGameGuiParent.position = new Vector3(mainCamera.position.x, mainCamera.position.y, inGameGuiParent.position.z);
		
		GUI_buttonPushUpTransform = CreateGuiQuad("GEN_BUTTON_PUSH_UP", inGameGuiAtlasMaterial, guiButtonPushUpCoords, 0f);
		GUI_buttonPushDownTransform = CreateGuiQuad("GEN_BUTTON_PUSH_DOWN", inGameGuiAtlasMaterial, guiButtonPushDownCoords, 0f);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 7f, 5f, GUI_buttonPushUpTransform, mainCameraActualCamera);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_LEFT, 7f, 5f, GUI_buttonPushDownTransform, mainCameraActualCamera);
		
		GUI_buttonTrickUpTransform = CreateGuiQuad("GEN_BUTTON_TRICK_UP", inGameGuiAtlasMaterial, guiButtonTrickUpCoords, 0f);
		GUI_buttonTrickDownTransform = CreateGuiQuad("GEN_BUTTON_TRICK_DOWN", inGameGuiAtlasMaterial, guiButtonTrickDownCoords, 0f);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 7f, 5f, GUI_buttonTrickUpTransform, mainCameraActualCamera);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 7f, 5f, GUI_buttonTrickDownTransform, mainCameraActualCamera);
		
		// The knob sits just in front of the ring; its resting place is what the joystick moves from.
		GUI_joystickRingTransform = CreateGuiQuad("GEN_JOYSTICK_RING", inGameGuiAtlasMaterial, guiJoystickRingCoords, 0f);
		GUI_joystickKnobTransform = CreateGuiQuad("GEN_JOYSTICK_KNOB", inGameGuiAtlasMaterial, guiJoystickKnobCoords, -0.1f);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 9f, 7f, GUI_joystickRingTransform, mainCameraActualCamera);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_BOTTOM_RIGHT, 9f, 7f, GUI_joystickKnobTransform, mainCameraActualCamera);
		joystickKnobCenter = GUI_joystickKnobTransform.localPosition;
		
		GUI_pauseTransform = CreateGuiQuad("GEN_PAUSE", inGameGuiAtlasMaterial, guiPauseCoordsLight, 0f);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 5f, 5f, GUI_pauseTransform, mainCameraActualCamera);
		GUI_pauseTransform.gameObject.AddComponent("MeshCollider");
		
		GUI_skullTransform = CreateGuiQuad("GEN_SKULL", inGameGuiAtlasMaterial, guiSkullCoords, 0f);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 4f, 4f, GUI_skullTransform, mainCameraActualCamera);
		GUI_tokenTransform = CreateGuiQuad("GEN_TOKEN", inGameGuiAtlasMaterial, guiTokenCoords, 0f);
		SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_LEFT, 4f, 10f, GUI_tokenTransform, mainCameraActualCamera);
		
		// The bailed graphic stands at the centre of the screen and shows only after a slam.
		GUI_bailedTransform = CreateGuiQuad("GEN_BAILED", inGameGuiAtlasMaterial, guiBailedCoords, 0f);
		HideGUIPart(GUI_bailedTransform);
		
		// The nine score stars share one place; UpdateCurrentScore shows one at a time.
		Material[] starMaterials = { star1Material, star2Material, star3Material, star4Material, star5Material, star6Material, star7Material, star8Material, star9Material };
		float[][] starCoords = { guiScoreStarCoords1, guiScoreStarCoords2, guiScoreStarCoords3, guiScoreStarCoords4, guiScoreStarCoords5, guiScoreStarCoords6, guiScoreStarCoords7, guiScoreStarCoords8, guiScoreStarCoords9 };
		Transform[] stars = new Transform[9];
		for (int i = 0; i < 9; i++) {
			stars[i] = CreateGuiQuad("GEN_STAR_" + (i + 1), starMaterials[i], starCoords[i], 0f);
			SetTransformRelativeToCorner(GlobalSettings.GUICorner.CORNER_TOP_RIGHT, 13f, 5f, stars[i], mainCameraActualCamera);
			if (i > 0) {
				HideGUIPart(stars[i]);
			}
		}
		GUI_star1 = stars[0];
		GUI_star2 = stars[1];
		GUI_star3 = stars[2];
		GUI_star4 = stars[3];
		GUI_star5 = stars[4];
		GUI_star6 = stars[5];
		GUI_star7 = stars[6];
		GUI_star8 = stars[7];
		GUI_star9 = stars[8];
	}

	/// <summary>
	/// One textured quad the size of its atlas cell, centred on inGameGuiParent at local depth z.
	/// atlasCoords is {left, top, right, bottom} in pixels from the top-left, as MenuScript_A's.
	/// </summary>
	Transform CreateGuiQuad(string labelText, Material objMaterial, float[] atlasCoords, float z)
	{
		float halfWidth = (atlasCoords[2] - atlasCoords[0]) * guiPixelSize / 2f;
		float halfHeight = (atlasCoords[3] - atlasCoords[1]) * guiPixelSize / 2f;
		float left = atlasCoords[0] / guiAtlasWidth;
		float right = atlasCoords[2] / guiAtlasWidth;
		float top = 1f - atlasCoords[1] / guiAtlasWidth;
		float bottom = 1f - atlasCoords[3] / guiAtlasWidth;
		
		GameObject newObj = new GameObject(labelText);
		newObj.AddComponent(typeof(MeshRenderer));
		newObj.GetComponent<Renderer>().sharedMaterial = objMaterial;
		MeshFilter meshFilter = newObj.AddComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(-halfWidth, halfHeight, 0f), new Vector3(halfWidth, halfHeight, 0f), new Vector3(halfWidth, -halfHeight, 0f), new Vector3(-halfWidth, -halfHeight, 0f) };
		mesh.uv = new Vector2[] { new Vector2(left, top), new Vector2(right, top), new Vector2(right, bottom), new Vector2(left, bottom) };
		mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };
		mesh.RecalculateNormals();
		meshFilter.mesh = mesh;
		
		newObj.transform.parent = inGameGuiParent;
		newObj.transform.localPosition = new Vector3(0f, 0f, z);
		return newObj.transform;
	}
}
