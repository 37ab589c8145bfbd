// The loading scenes, the boot from MainObjectScript.GameStart and the login to the park.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootLogsInAndLoadsThePark()
	{
		Booted.Boot();
		Assert.IsType<Stage.InGame>(g.stage);
		Assert.True(File.Exists(Path.Combine(EngineHost.DataPath, "game.cfg")));
		Assert.True(sGameDB.mydb.park.iLevel >= 1);
	}
}
