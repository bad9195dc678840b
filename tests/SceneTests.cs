/*
 * Loads each scene in Scenes.Names, runs it for ten seconds and expects no exceptions.
 */
using Xunit;

public class SceneTests : Play
{
	public static TheoryData<string> Names { get { return new TheoryData<string>(Scenes.Names); } }

	[Theory]
	[MemberData(nameof(Names))]
	public void EachSceneLoadsAndRunsTenSeconds(string scene)
	{
		Load(scene);
		Wait(10);
		NoExceptions();
	}
}
