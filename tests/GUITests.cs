using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GUITests
{
	[Fact]
	public void Smoke()
	{
		Boot.Start();
		StandIn.Run(1);
		Assert.NotNull(PopupGUI.instance);
		Assert.NotNull(GUIBarrackWindow.instance);
		Assert.NotNull(FloatingGUI.instance);
	}
}
