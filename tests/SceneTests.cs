/*
 * Drives single scenes and components through GameRun and EngineHost and checks what they visibly
 * do: loading texts and scene changes, screenshot files on disk, a download's logged progress from
 * a local HTTP server, and texture and rotation animations. Find returns the first active object
 * with a name and throws when there is none, so every lookup is also an existence check. The
 * file-system and socket tests restore the working directory and stop the listener in finally
 * blocks.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SceneTests
{
	static GameObject Find(string name)
	{
		return EngineHost.ActiveObjects().First(o => o.name == name);
	}

	[Fact]
	public void RedirectAnimatesItsLoadingTextThenLoadsTheRide()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_REDIRECT)) {
			// Carriage returns are stripped so the newline anchor matches exactly one dot, not
			// two.
			Assert.Contains("loadingPanel3DText: Loading.\n", game.Do("frames 5", "show").Replace("\r", ""));
			Assert.Contains("loadingPanel3DText: Loading..\n", game.Do("frames 10", "show").Replace("\r", ""));
			Assert.Contains("Loading scene " + GlobalSettings.SCENE_INGAME, game.Do("frames 20"));
		}
	}

	[Theory]
	[InlineData(Scenes.LOADING, 31)]
	[InlineData(Scenes.CUTSCENE, 0)]
	public void LoadingAndCutsceneScenesLoadTheRide(string scene, int frames)
	{
		using (GameRun game = new GameRun().Start(scene)) {
			// With 0 frames the cutscene must already have switched to the ride during Start; with
			// 31 the loading scene must still be current and switch within 32 frames.
			Assert.Equal(frames == 0 ? GlobalSettings.SCENE_INGAME : scene, EngineHost.CurrentScene);
			game.Do("frames " + (frames + 1));
			Assert.Equal(GlobalSettings.SCENE_INGAME, EngineHost.CurrentScene);
		}
	}

	[Fact]
	public void ScreenCaptureMakesAFreeFolderAndKeyYTogglesAShotEachFrame()
	{
		string before = Directory.GetCurrentDirectory(), temp = Directory.CreateTempSubdirectory().FullName;
		try {
			// Relative folder names below resolve inside the fresh temp directory.
			Directory.SetCurrentDirectory(temp);
			// An existing ScreenshotFolder must be passed over, which the empty assertion and the
			// files in ScreenshotFolder1 confirm.
			Directory.CreateDirectory("ScreenshotFolder");
			using (GameRun game = new GameRun().Start()) {
				Scenes.Add<ScreenCapture>("ScreenCapture");
				// The first Y turns capture on and the second turns it off, giving exactly three
				// numbered shots, 0004 to 0006.
				game.Do("frames 2", "key Y", "frames 2", "key Y", "frames 2");
			}
			Assert.Empty(Directory.GetFiles("ScreenshotFolder"));
			string[] shots = Directory.GetFiles("ScreenshotFolder1").Select(Path.GetFileName).OrderBy(f => f).ToArray();
			Assert.Equal(new[] { "0004 shot.png", "0005 shot.png", "0006 shot.png" }, shots);
		} finally {
			Directory.SetCurrentDirectory(before);
			Directory.Delete(temp, true);
		}
	}

	[Fact]
	public void HighScoresStreamLogsItsDownloadProgressUntilDone()
	{
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		ManualResetEventSlim rest = new ManualResetEventSlim();
		string request = null;
		// The server sends the headers and the first 4 of 8 body bytes, then holds the rest until
		// rest is set, so progress stays at half.
		Task serving = Task.Run(() => {
			using (TcpClient client = server.AcceptTcpClient()) {
				NetworkStream stream = client.GetStream();
				request = new StreamReader(stream).ReadLine();
				byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 8\r\nConnection: close\r\n\r\nBOB ");
				stream.Write(head, 0, head.Length);
				// The 10 s wait bounds the server if rest is never set.
				rest.Wait(10000);
				stream.Write(Encoding.ASCII.GetBytes("1000"), 0, 4);
			}
		});
		try {
			using (GameRun game = new GameRun().Start()) {
				Scenes.Add<HighScoresStream>("HighScoresStream").fileUrl = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/HIGH_SCORES.txt";
				Stopwatch clock = Stopwatch.StartNew();
				string printed = "", last;
				// Frames are stepped until half progress appears or 10 s pass.
				while (!printed.Contains("PROGRESS:0.5") && clock.ElapsedMilliseconds < 10000)
					printed += game.Do("frames 1");
				rest.Set();
				// After releasing the last bytes, stepping goes on until a frame logs no PROGRESS
				// line, bounded at 20 s overall.
				do {
					printed += last = game.Do("frames 1");
				} while (last.Contains("PROGRESS") && clock.ElapsedMilliseconds < 20000);
				Assert.Equal("GET /HIGH_SCORES.txt HTTP/1.1", request);
				Assert.Contains("PROGRESS:0.5", printed);
				Assert.DoesNotContain("PROGRESS", last);
			}
		} finally {
			// Set again so the server task does not wait out its timeout after a failure.
			rest.Set();
			server.Stop();
		}
	}

	[Fact]
	public void MainMenuBackImageJittersAndIpadRotationOutlivesSceneLoads()
	{
		using (GameRun game = new GameRun().Start()) {
			GameObject back = Find("mainMenuBackImage");
			game.Do("frames 12");
			Vector2 offset = back.renderer.material.mainTextureOffset;
			float angle = back.transform.eulerAngles.z;
			// After 12 frames the jitter offset is small and positive, and the rotation angle is
			// 50 times it.
			Assert.InRange(offset.x, 0.00001f, 0.005f);
			Assert.Equal(offset.x * 50f, angle, 3);
			EngineHost.LoadScene(GlobalSettings.SCENE_MENU_B);
			game.Do("frames 2");
			// IpadRotation must still be active after menu B loads.
			Assert.Contains(EngineHost.ActiveObjects(), o => o.name == "IpadRotation");
		}
	}

	[Fact]
	public void RideSceneSpinsVisibleArrowsAndAnimatesTheFlag()
	{
		using (GameRun game = new GameRun().Start(GlobalSettings.SCENE_INGAME)) {
			game.Do("frames 3");
			GameObject arrow = Find("arrowMaster(Clone)"), master = Find("arrowMaster");
			Transform camera = Camera.main.transform;
			// Moving the clone to the camera's x and y puts it in view, since only visible arrows
			// spin.
			arrow.transform.position = new Vector3(camera.position.x, camera.position.y, 0.01f);
			Material flag = Find("animatedFlag").renderer.sharedMaterial;
			Vector2 offset = flag.mainTextureOffset;
			game.Do("frames 6");
			// After 6 frames the visible clone has turned 37.5 degrees while arrowMaster itself
			// stays at 0.
			Assert.Equal(37.5f, arrow.transform.eulerAngles.y, 1);
			Assert.Equal(0f, master.transform.eulerAngles.y);
			Assert.NotEqual(offset, flag.mainTextureOffset);
			Assert.Equal(1, Find("editorTile").GetComponent<EditorTile>().GetTileID());
		}
	}
}
