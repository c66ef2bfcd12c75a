/*
 * Tests sharing. ImageShare sends a screenshot with a caption and a message built from the score
 * text, the level name and the studio link, and picks the service by its type. ButtonLogic opens
 * the studio pages, checked through the "OpenURL" lines written to the console.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J28_SharingTests : EngineTest
{
	[Fact]
	public void J28_ShareSendsTheScreenWithCaptionScoreLevelAndLinkByType ()
	{
		Engine.AddScene ("Born", () => { });
		Application.LoadLevel ("Born");
		int errors = 0;
		// Counts only error-level log messages.
		Application.LogCallback log = (text, stack, type) => errors += type == LogType.Error ? 1 : 0;
		Application.logMessageReceived += log;
		var share = Add<ImageShare> (Make ("Share"), s => s.score = Add<Text> (Make ("Score"), t => t.text = "12 500"));
		const string message = "I scored 12 500 points on level 'Born'! http://www.studio.example";
		share.Share ();
		// The share completes one frame later, after the screen is captured.
		Engine.Frame (0.02f);
		Assert.Equal (new[] { "any", "My new score", message }, new[] { UM_ShareUtility.lastService, UM_ShareUtility.lastCaption, UM_ShareUtility.lastMessage });
		// The shared image is the captured screen, 1280 wide.
		Assert.Equal (1280, UM_ShareUtility.lastImage.width);
		share.type = ImageShare.Type.Twitter;
		share.Share ();
		Engine.Frame (0.02f);
		Assert.Equal (new[] { "twitter", message }, new[] { UM_ShareUtility.lastService, UM_ShareUtility.lastMessage });
		share.type = ImageShare.Type.Facebook;
		share.Share ();
		Engine.Frame (0.02f);
		Application.logMessageReceived -= log;
		// The Facebook type shares the studio link.
		Assert.Equal (new Uri ("http://www.studio.example"), Facebook.Unity.FB.lastSharedLink);
		Assert.Equal (0, errors);
	}

	[Fact]
	public void ButtonLogicOpensTheStudioPages ()
	{
		var output = new StringWriter ();
		var console = Console.Out;
		// Captures console output so the OpenURL lines can be checked; the old writer is put back
		// afterwards.
		Console.SetOut (output);
		var links = Add<ButtonLogic> (Make ("Links"));
		links.OpenFacebookPage ();
		links.OpenTwitterPage ();
		Console.SetOut (console);
		Assert.Contains ("OpenURL: https://www.facebook.com/ExampleStudio/", output.ToString ());
		Assert.Contains ("OpenURL: https://twitter.com/examplestudio", output.ToString ());
	}
}
