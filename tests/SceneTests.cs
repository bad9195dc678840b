using Xunit;

public class SceneTests : Play
{
	[Theory]
	[InlineData("Senaryo")]
	[InlineData("Harita")]
	[InlineData("Menu")]
	[InlineData("sehir0")]
	[InlineData("sehir5")]
	[InlineData("sehir9")]
	public void EachSceneLoadsAndRunsTenSeconds(string scene)
	{
		Load(scene);
		Wait(10);
		NoExceptions();
	}
}
