using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnrealEd.ContentBrowser;
using Xunit;

public unsafe class GameAssetJournalServerTests
{
	private static FGameAssetDatabase* Open(string InJournalFileName, int Port)
	{
		FGameAssetDatabaseStartupConfig config;
		Module1.InitStartupConfig(&config);
		Module1.SetFString(&config.JournalFileName, InJournalFileName);
		Module1.SetFString(&config.JournalServer, "Data Source=127.0.0.1," + Port + ";Pooling=false");
		return Module1.CreateGameAssetDatabase(&config);
	}

	[Fact]
	public void TwoDatabasesShareTagsAndCollectionsThroughTheServer()
	{
		// The SQL server stand-in (stubs/SqlServer, built by test.sh) on a free loopback port.
		string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
		// Binding port 0 lets the system pick a free port; the listener is stopped at once so the
		// server can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// The server runs under mono and takes the port and the path of the journal schema script
		// as arguments.
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "stubs/SqlServer/bin/Debug/net48/SqlServer.exe") + "\" " + port + " \"" + Path.Combine(root, "MatineeWindows/sql/GameAssetJournal.sql") + "\"");
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		Process server = Process.Start(start);
		string[] journalFiles = { Path.GetTempFileName(), Path.GetTempFileName() };
		try
		{
			// Reading the first output line waits until the server reports that it is listening,
			// before any database connects.
			Assert.StartsWith("Listening", server.StandardOutput.ReadLine());
			FGameAssetDatabase* first = Open(journalFiles[0], port);
			Assert.True(Module1.AddTagToAssets(first, new[] { "A", "B" }, "Props"));
			Assert.True(Module1.AddAssetsToCollection(first, "Level", EGADCollection.Type.Shared, new[] { "A" }));
			// The second database starts from an empty journal file of its own, so what it finds
			// came from the server.
			FGameAssetDatabase* second = Open(journalFiles[1], port);
			List<string> assets;
			Module1.GetAssetsWithTag(second, "Props", out assets);
			assets.Sort();
			Assert.Equal(new[] { "A", "B" }, assets);
			Module1.GetAssetsInCollection(second, "Level", EGADCollection.Type.Shared, out assets);
			Assert.Equal(new[] { "A" }, assets);
			// The second's local removals outlive its restart: its file replays after the server.
			Module1.RemoveAssetFromAllTags(second, "A");
			List<string> tags;
			// Opening a further database on the second's journal file stands for its restart.
			Module1.GetTagListForAssetSearch(Open(journalFiles[1], port), "A", ETagQueryOptions.Type.TQO_AllTags, out tags);
			Assert.Empty(tags);
		}
		finally
		{
			// The server is killed and both journal files deleted even when an assertion fails.
			server.Kill();
			File.Delete(journalFiles[0]);
			File.Delete(journalFiles[1]);
		}
	}
}
