using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void RightKeyWalksTheMaleOntoTheEastCubeAndNoFurtherThanTheRow()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Cube[] row = { Scene.CubeAt(0, 0), Scene.CubeAt(1, 0), Scene.CubeAt(2, 0) };
		Character male = Scene.Player("male 1", 0, 0);
		Scene.Run(2);
		Assert.Equal(row[0].id, male.currentCube);

		Scene.Press("right");
		Assert.Equal(row[1].id, male.currentCube);
		Assert.Equal(1f, male.transform.position.x, 1);

		Scene.Press("right");
		Scene.Press("right");
		Assert.Equal(row[2].id, male.currentCube);
		Assert.Equal(2f, male.transform.position.x, 1);
		Assert.Empty(Engine.errors);
	}
}
