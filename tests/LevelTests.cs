using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void CubesFindTheirNeighboursAndBothCharactersAnswerTheKeysAndTheButtons()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Cube a = Scene.CubeAt(0, 0), b = Scene.CubeAt(1, 0), dark = Scene.CubeAt(2, 0), north = Scene.CubeAt(0, 1);
		dark.renderer.enabled = false;
		Character male = Scene.Player("male 1", 0, 0), female = Scene.Player("female 1", 0, 1);
		Scene.Run(2);
		Assert.Equal(new[] { north.id, b.id, -1, -1 }, new[] { a.getNorth(), a.getEast(), a.getSouth(), a.getWest() });
		Assert.Equal(a.id, b.getWest());

		Scene.Press("right");
		Assert.Equal(b.id, male.currentCube);
		Assert.Equal(north.id, female.currentCube);
		Scene.Press("right");
		Assert.Equal(b.id, male.currentCube);

		Scene.Tap(GameObject.Find("Basic/contol/down").GetComponent<GUITexture>(), TouchPhase.Stationary);
		Scene.Run(20);
		Assert.Equal(a.id, female.currentCube);
		Assert.Equal(b.id, male.currentCube);
		Assert.Equal(a.transform.position.z, female.transform.position.z, 1);
	}

	[Fact]
	public void AnActiveGateStopsTheMoveAndSpaceTogglesEveryGate()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Cube a = Scene.CubeAt(0, 0), b = Scene.CubeAt(1, 0);
		Gate gate = Scene.GateAt(0.5f, 0, true), other = Scene.GateAt(5, 5, false);
		Character male = Scene.Player("male 1", 0, 0);
		Scene.Run(2);
		Scene.Press("right");
		Assert.Equal(a.id, male.currentCube);

		Scene.Press("space", 1);
		Assert.False(gate.m_active);
		Assert.True(other.m_active);
		Assert.True(gate.ani.animation.IsPlaying("stoped"));
		Assert.Equal(Scene.sound.gate, Scene.sound.audio.lastOneShot);
		Scene.Press("right");
		Assert.Equal(b.id, male.currentCube);
	}

	// A lever: its group holds the "switch" model, the pointers, the LevelSwitch and the LevelTrigger box by its cube.
	static LevelSwitch Lever(string name, float x, float z, string model, params GameObject[] targets)
	{
		LevelSwitch lever = Scene.Part<LevelSwitch>(name, x, 0.5f, z + 0.8f, 0.2f, 0.2f, 0.2f, "Switch");
		GameObject group = lever.transform.parent.gameObject;
		lever.ani = Scene.Ani(model, group, "up");
		Scene.Obj("handle", parent: lever.ani).AddComponent<Renderer>();
		lever.targets = targets;
		LevelTrigger trigger = Scene.Box(name + " trigger", x, 0.5f, z, 0.4f, 1, 0.4f, parent: group).AddComponent<LevelTrigger>();
		trigger.Lev = lever;
		trigger.actSwi = Scene.Gui(name + " button", 0.5f, 0.5f);
		trigger.on = new Texture("on");
		trigger.off = new Texture("off");
		trigger.outOfPower = new Texture("outOfPower");
		return lever;
	}

	static GUITexture Button(LevelSwitch lever) { return lever.transform.parent.GetComponentInChildren<LevelTrigger>().actSwi; }

	[Fact]
	public void LeversToggleTheirTargetsAndATorchWaitsForPower()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Scene.CubeAt(0, 0);
		Scene.CubeAt(1, 0);
		Scene.CubeAt(2, 0);
		Gate gate = Scene.GateAt(5, 5, true), gate2 = Scene.GateAt(6, 6, true);
		LevelSwitch torch = Lever("torch", 2, 0, "TorchEffect", gate2.gameObject);
		torch.controlable = false;
		LevelSwitch lever = Lever("lever", 1, 0, "switch", gate.gameObject, torch.gameObject);
		Character male = Scene.Player("male 1", 0, 0);
		Scene.Run(2);
		Assert.False(Button(lever).enabled);
		Assert.Equal(Color.gray, lever.ani.transform.FindChild("handle").renderer.material.color);

		Scene.Press("right");
		Scene.Press("right");
		Assert.True(Button(torch).enabled);
		Assert.Equal(torch.transform.parent.GetComponentInChildren<LevelTrigger>().outOfPower, Button(torch).texture);
		Scene.Press("z", 2);
		Assert.True(gate2.m_active);
		Assert.True(torch.ani.activeSelf);

		Scene.Press("left");
		Assert.False(Button(torch).enabled);
		Assert.Equal(lever.transform.parent.GetComponentInChildren<LevelTrigger>().off, Button(lever).texture);
		Assert.True(gate.pointerMale.activeSelf);
		Scene.Press("z", 2);
		Assert.False(gate.m_active);
		Assert.True(lever.isActive());
		Assert.True(lever.ani.animation.IsPlaying("down"));
		Assert.True(male.animation.IsPlaying("Defense"));
		Assert.True(torch.controlable);
		Scene.Run(1);
		Assert.Equal(lever.transform.parent.GetComponentInChildren<LevelTrigger>().on, Button(lever).texture);

		Scene.Press("right");
		Scene.Press("z", 2);
		Assert.False(gate2.m_active);
		Assert.False(torch.ani.activeSelf);
		torch.targetsOn();
		torch.targetsOff();
		Assert.False(gate2.m_active);
	}

	[Fact]
	public void TheFemaleGetsHerPointersAndTheButtonWorksByTouch()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Scene.CubeAt(0, 0);
		Scene.CubeAt(3, 3);
		Gate gate = Scene.GateAt(5, 5, true);
		LevelSwitch lever = Lever("lever", 0, 0, "switch", gate.gameObject);
		Scene.Player("male 1", 3, 3);
		Scene.Player("female 1", 0, 0);
		Scene.Run(3);
		Assert.True(gate.pointerFemale.activeSelf);
		Assert.False(gate.pointerMale.activeSelf);
		Scene.Tap(Button(lever));
		Scene.Run(1);
		Assert.False(gate.m_active);
	}

	// A pressure plate over the top of its cube.
	static pBoard Plate(float x, float z, params GameObject[] targets)
	{
		pBoard plate = Scene.Part<pBoard>("plate", x, 0.5f, z, 1, 0.1f, 1, "Switch");
		Scene.Obj("PressurePlate", x, 0.5f, z, parent: plate.transform.parent.gameObject).AddComponent<Renderer>();
		plate.targets = targets;
		return plate;
	}

	[Fact]
	public void APlateTogglesItsTargetsWhileStoodOnUnlessItHasNoPower()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Scene.CubeAt(0, 0);
		Scene.CubeAt(1, 0);
		Scene.CubeAt(2, 0);
		Gate gate = Scene.GateAt(5, 5, true);
		pBoard plate = Plate(1, 0, gate.gameObject);
		Scene.Player("male 1", 0, 0);
		Scene.Run(2);
		Assert.Equal(Color.white, plate.transform.parent.FindChild("PressurePlate").renderer.material.color);
		Scene.Press("right");
		Assert.False(gate.m_active);
		Assert.True(plate.isActive());
		Assert.Equal(Scene.sound.pboard, Scene.sound.audio.lastOneShot);
		Scene.Press("right");
		Assert.True(gate.m_active);
		Assert.False(plate.isActive());

		plate.controlable = false;
		Scene.Press("left");
		Assert.True(gate.m_active);
		Scene.Press("left");
		Assert.True(gate.m_active);
	}

	[Fact]
	public void ACharacterKeepsToItsCubeWhenTheSceneListsTheCubesInAnotherOrderThanTheyWoke()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Cube late = Scene.CubeAt(1, 0);
		late.gameObject.SetActive(false);
		Cube a = Scene.CubeAt(0, 0);
		Scene.Run(1);
		late.gameObject.SetActive(true);
		Character male = Scene.Player("male 1", 0, 0);
		Scene.Run(20);
		Assert.Equal(a.id, male.currentCube);
		Assert.Equal(0f, male.transform.position.x, 1);
	}

	// The "Stone" prefab: a deadly rolling body with its "Stone" model, and the "PSStone" placeholder it breaks into.
	static void StonePrefabs()
	{
		GameObject stone = Scene.Box("Stone", 0, 0, 0, 0.8f, 1.2f, 0.8f, "Deadly");
		stone.AddComponent<AudioSource>();
		stone.AddComponent<RollingStone>();
		Scene.Obj("Stone", parent: stone);
		Resources.Register("Stone", stone);
		Resources.Register("PSStone", new GameObject("PSStone"));
	}

	static RollingStoneTrap StoneTrap(Cube on, int dir, bool active)
	{
		RollingStoneTrap trap = Scene.Part<RollingStoneTrap>("stone trap", on.transform.position.x, 0.5f, on.transform.position.z, 0.2f, 0.1f, 0.2f, "Operate");
		trap.dir = dir;
		trap.CID = on.id;
		trap.m_active = active;
		return trap;
	}

	static int Count(string name) { return GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == name); }

	[Fact]
	public void ARollingStonePressesAPlateAndBreakingOnItLetsThePlateUp()
	{
		Scene.Fresh(2);
		Scene.Camera();
		StonePrefabs();
		Cube start = Scene.CubeAt(0, 0);
		Scene.CubeAt(0, 1);
		Scene.CubeAt(0, 2);
		Cube far = Scene.CubeAt(5, 0);
		RollingStoneTrap second = StoneTrap(far, 1, false);
		pBoard plate = Plate(0, 2, second.gameObject);
		StoneTrap(start, 0, true);
		Scene.Run(1);
		Assert.Single(GameObject.FindGameObjectsWithTag("Deadly"));
		for (int i = 0; i < 120 && Count("PSStone") == 0; i++)
			Scene.Run(1);
		Assert.Equal(1, Count("PSStone"));
		Assert.False(plate.com);
		Assert.False(plate.isActive());
		Assert.False(second.m_active);
		GameObject spawned = Assert.Single(GameObject.FindGameObjectsWithTag("Deadly"));
		Assert.Equal(5f, spawned.transform.position.x);
	}

	[Fact]
	public void ARollingStoneKillsTheCharacterItMeetsAndBreaksOnAGate()
	{
		Scene.Fresh(2);
		Scene.Camera();
		StonePrefabs();
		Cube start = Scene.CubeAt(0, 0);
		Scene.CubeAt(1, 0);
		Scene.CubeAt(2, 0);
		Cube walledStart = Scene.CubeAt(0, 2);
		for (int x = 1; x < 4; x++)
			Scene.CubeAt(x, 2);
		Scene.GateAt(1.5f, 2, false);
		Character male = Scene.Player("male 1", 1, 0);
		StoneTrap(start, 1, true);
		RollingStoneTrap walled = StoneTrap(walledStart, 1, false);
		Scene.Run(60);
		Assert.True(male.died);
		Assert.Equal(1, Count("PSStone"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Deadly"));

		Scene.Run(60);
		walled.setActive();
		Scene.Run(30);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Deadly"));
		Assert.InRange(GameObject.Find("PSStone").transform.position.x, 0.5f, 1.5f);
	}

	static Teleport Pad(Cube on, Cube target)
	{
		GameObject pad = Scene.Box("teleport", on.transform.position.x, 0.5f, on.transform.position.z, 0.4f, 0.1f, 0.4f, "Operate");
		pad.AddComponent<Renderer>();
		Scene.Obj("PointMale", parent: pad);
		Scene.Obj("Point", parent: pad);
		Teleport teleport = pad.AddComponent<Teleport>();
		teleport.targetplace = target.transform;
		teleport.m_active = true;
		return teleport;
	}

	[Fact]
	public void AnActiveTeleportMovesTheCharacterToItsTargetAndShowsItsState()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Scene.CubeAt(0, 0);
		Cube b = Scene.CubeAt(1, 0), target = Scene.CubeAt(3, 0);
		Scene.CubeAt(0, 2);
		Teleport teleport = Pad(b, target);
		Character male = Scene.Player("male 1", 0, 0);
		Scene.Player("female 1", 0, 2);
		Scene.Run(2);
		Assert.Equal(Color.red, teleport.renderer.material.color);
		Assert.Equal(Color.red, target.renderer.material.color);
		Scene.Press("right");
		Assert.Equal(target.id, male.currentCube);
		Assert.Equal(3f, male.transform.position.x, 1);
		Assert.True(male.isControlable);
		Assert.Equal(Scene.sound.tele, Scene.sound.audio.lastOneShot);
		teleport.setActive();
		Assert.Equal(Color.white, teleport.renderer.material.color);
		Assert.Equal(Color.white, target.renderer.material.color);
	}

	[Fact]
	public void ATeleportWhoseTargetIsTakenSendsTheCharacterBack()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Cube a = Scene.CubeAt(0, 0), b = Scene.CubeAt(1, 0), target = Scene.CubeAt(3, 0);
		Pad(b, target);
		Character male = Scene.Player("male 1", 0, 0);
		Character female = Scene.Player("female 1", 3, 0);
		Scene.Run(2);
		Scene.Press("right");
		Assert.Equal(a.id, male.currentCube);
		Assert.Equal(0f, male.transform.position.x, 1);
		Assert.True(male.isControlable);
		Assert.Equal(target.id, female.currentCube);
	}

	static DeadlyTrap Spike(Cube on, bool active)
	{
		DeadlyTrap spike = Scene.Part<DeadlyTrap>("spike", on.transform.position.x, 0.5f, on.transform.position.z, 0.4f, 0.1f, 0.4f, "Operate");
		spike.ani = Scene.Ani("SpikeTrap", spike.transform.parent.gameObject);
		spike.Cube = on.gameObject;
		spike.m_active = active;
		return spike;
	}

	[Fact]
	public void AnActiveSpikeKillsAndTheLevelFailsWithNothingSaved()
	{
		Scene.Fresh(2);
		GameManager game = Scene.Level(1);
		Scene.CubeAt(0, 0);
		Cube b = Scene.CubeAt(1, 0);
		game.goal = Scene.CubeAt(3, 0).gameObject;
		game.goal.AddComponent<Goal>();
		DeadlyTrap spike = Spike(b, false);
		Character male = Scene.Player("male 1", 0, 0);
		Scene.Run(2);
		Scene.Press("right");
		Assert.False(male.died);
		Scene.Press("space", 40);
		Assert.True(spike.m_active);
		Assert.True(male.died);
		Assert.True(game.fail.activeSelf);
		Assert.False(game.clear.activeSelf);
		Assert.True(game.ResultGroup.activeSelf);
		Assert.False(game.Rnext.enabled);
		Assert.True(male.animation.IsPlaying("Dead"));
		Assert.Equal(Scene.sound.lose, Scene.sound.audio.lastOneShot);
		Assert.Equal("0", Scene.Saved("stars", 0));
		Assert.Equal("-1", Scene.Saved("stars", 1));
	}

	[Fact]
	public void ASickleKillsAndCheckTrapSpringsATrapThatTheCharacterEnters()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Scene.CubeAt(0, 0);
		Cube b = Scene.CubeAt(1, 0);
		Scene.CubeAt(0, 2);
		Cube d = Scene.CubeAt(1, 2);
		Sickle sickle = Scene.Part<Sickle>("sickle", 1, 0.5f, 0, 0.4f, 0.1f, 0.4f, "Operate");
		sickle.ani = Scene.Ani("sickle", sickle.transform.parent.gameObject);
		Spike(d, true).enabled = false;
		Character male = Scene.Player("male 1", 0, 0);
		Character female = Scene.Player("female 1", 0, 2);
		female.gameObject.AddComponent<checkTrap>();
		Scene.Run(2);
		Scene.Press("right");
		Assert.True(male.died);
		Assert.True(female.died);
	}

	[Fact]
	public void ALeverTogglesItsLightsWhosePointsShowWhileACharacterStandsThere()
	{
		Scene.Fresh(2);
		Scene.Camera();
		Scene.CubeAt(0, 0);
		Scene.CubeAt(1, 0);
		LightingTool lights = Scene.Obj("lights").AddComponent<LightingTool>();
		lights.light = new[] { Scene.Obj("light", 5, 2, 5), Scene.Obj("light", 6, 2, 5) };
		lights.points = new[] { Scene.Obj("point"), Scene.Obj("point") };
		LevelSwitch lever = Lever("lever", 1, 0, "switch", lights.gameObject);
		lights.LT = lever.transform.parent.GetComponentInChildren<LevelTrigger>();
		Scene.Player("male 1", 0, 0);
		Scene.Run(2);
		Assert.False(lights.points[0].activeSelf);
		Scene.Press("right");
		Assert.True(lights.points.All(p => p.activeSelf));
		Scene.Press("z", 2);
		Assert.True(lights.light.All(l => !l.activeSelf));
		Scene.Press("left");
		Assert.False(lights.points[1].activeSelf);
	}

	[Fact]
	public void TheCameraHidesWhatStandsBeforeACharacterAndShowsItOnceTheCharacterWalksOn()
	{
		Scene.Fresh(2);
		Scene.Camera().gameObject.AddComponent<PreventObjectBlockingCamera>();
		Scene.CubeAt(0, 0);
		Scene.CubeAt(1, 0);
		Scene.CubeAt(2, 0);
		Scene.Player("male 1", 0, 0);
		Scene.Player("female 1", 2, 0);
		Renderer before = Scene.Box("block", 0, 3.25f, -2, 0.5f, 0.5f, 0.5f).AddComponent<Renderer>();
		Renderer beside = Scene.Box("block", -1, 3.25f, -2, 0.5f, 0.5f, 0.5f).AddComponent<Renderer>();
		Scene.Run(2);
		Assert.False(before.enabled);
		Assert.True(beside.enabled);
		Scene.Press("right");
		Assert.True(before.enabled);
		Assert.Empty(Engine.errors);
	}
}
