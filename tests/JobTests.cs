// One test a job of ../shared/JOBS.md, each played through the host example's scenes with its own
// saved-progress file.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All tests share the engine's static scene, frame state and PlayerPrefs.path, so the assembly
/// turns off parallel runs. Each test reboots through Program.Boot.
/// </summary>
public class JobTests {
	// Saves the given progress in a new file, then boots the game on it.
	static string Boot(float cash = 0, int secondUnlocked = 0, string prefs = null){
		// GetTempFileName makes a new empty file, so a fresh boot reads 0 for every key. When
		// prefs is given, that file's saved values are reused.
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		// Zeros are not written, so Boot(0, 0, prefs) reloads what an earlier run saved without
		// overwriting it.
		if(cash > 0) PlayerPrefs.SetFloat("Cash_Count", cash);
		if(secondUnlocked > 0) PlayerPrefs.SetInt("Second_Unlocked", secondUnlocked);
		Program.Boot(PlayerPrefs.path);
		return PlayerPrefs.path;
	}

	// From the menu to the car choice in the given mode.
	static void ToCars(string mode = "SurvivalMod"){
		Do("click Play", "click " + mode, "click PlayButton");
	}

	static void Do(params string[] commands){
		foreach(string command in commands) Program.Command(command);
	}

	static T Get<T>() where T : Component {
		// Returns the first match in scene order. After a load, kept objects come before the new
		// scene's, because new objects are appended.
		foreach(GameObject o in GameObject.scene) if(o.GetComponent(typeof(T)) != null) return (T)o.GetComponent(typeof(T));
		return null;
	}

	static GameMan GM { get { return Get<GameMan>(); } }

	// Runs frames until the condition holds, for at most 200 s.
	static void Until(Func<bool> condition){
		// 10000 frames of 0.02 s is 200 s. If the condition never holds, this just returns and the
		// following asserts fail.
		for(int n = 0; n < 10000 && !condition(); n++) Do("wait 0.02");
	}

	static int Count(string tag){
		// Counts inactive objects too, but never prefabs, since they are outside the scene.
		return GameObject.scene.FindAll(o => o.tag == tag).Count;
	}

	[Fact]
	public void BootReadsProgressKeepsGameManAndMusicAndGoesToMenu(){
		// Best_Time and Best_CheckPoint are written first; Boot then adds cash and Second_Unlocked
		// to the same file.
		PlayerPrefs.path = Path.GetTempFileName();
		PlayerPrefs.SetFloat("Best_Time", 12.5f);
		PlayerPrefs.SetInt("Best_CheckPoint", 7);
		Boot(300, 1, PlayerPrefs.path);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(12.5f, GM.bestTime);
		Assert.Equal(300, GM.cashCount);
		Assert.Equal(7, GM.bestCheckPoint);
		Assert.False(GM.secondLocked);
		Assert.NotNull(Get<Music>());
		Assert.NotNull(Get<Music_Scena_Gra>());
		// A new file with Second_Unlocked 2 is expected to lock the second car, where 1 above left
		// it unlocked.
		Boot(0, 2);
		Assert.True(GM.secondLocked);
	}

	[Fact]
	public void MenuPlaysAndExits(){
		Boot();
		Do("click Play");
		Assert.Equal("Wybor_Trybu_Gry", Application.loadedLevelName);
		Boot();
		Do("click Exit");
		Assert.True(Application.quit);
	}

	[Fact]
	public void MusicMutesOnlyInARun(){
		Boot();
		Assert.Equal(1, Get<Music>().Audio.volume);
		Assert.False(Get<Music_Scena_Gra>().Audio.playOnAwake);
		ToCars();
		Do("click Play", "wait 0.1");
		Assert.Equal(0, Get<Music>().Audio.volume);
		Assert.True(Get<Music_Scena_Gra>().Audio.playOnAwake);
		Assert.True(Get<Music_Scena_Gra>().Audio.isPlaying);
		Do("click Menu", "wait 0.1");
		Assert.False(Get<Music_Scena_Gra>().Audio.isPlaying);
		Assert.Equal(1, Get<Music>().Audio.volume);
	}

	[Fact]
	public void ModeChoiceShowsInfoAndGoesOnOnlyWithAMode(){
		Boot();
		GM.bestTime = 42;
		GM.bestCheckPoint = 9;
		// PlayButton before a mode is chosen must leave the scene as it is, with the info and Play
		// hidden.
		Do("click Play", "click PlayButton");
		var choice = Get<WyborTrybuGryNewBehaviourScript>();
		Assert.Equal("Wybor_Trybu_Gry", Application.loadedLevelName);
		Assert.False(choice.Info.enabled || choice.Play.enabled);
		Do("click SurvivalMod");
		Assert.True(choice.Info.enabled && choice.Play.enabled && GM.survivalMod);
		Assert.EndsWith("Best time: 42", choice.Info.text);
		Do("click CheckPointMod");
		Assert.True(GM.checkPointMod && !GM.survivalMod);
		Assert.EndsWith("collected: 9", choice.Info.text);
		Do("click PlayButton");
		Assert.Equal("Wybor_Pojazdu", Application.loadedLevelName);
		// The first BackButton returns to the mode choice, and the second goes from there to the
		// menu.
		Do("click BackButton", "click BackButton");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CarChoiceBrowsesBetweenTwoCars(){
		Boot(300);
		ToCars();
		Do("click left");
		var showroom = Get<PresentationObj>();
		Assert.Equal("1 / 2", showroom.infoNr.text);
		Assert.Equal("Cash: 300", showroom.cashT.text);
		Assert.False(showroom.Locked.enabled);
		Do("click right", "click right");
		Assert.Equal("2 / 2", showroom.infoNr.text);
		Assert.Equal(15, showroom.transform.position.x);
		Assert.True(showroom.Locked.enabled);
		Do("click left");
		Assert.Equal(0, showroom.transform.position.x);
		Assert.False(showroom.Locked.enabled);
		Do("wait 1");
		// After 1 s the display car has turned, so its facing differs from +z within three
		// decimals.
		Assert.NotEqual(1, (Get<RotationCars>().transform.rotation * Vector3.forward).z, 3);
		Do("click BackButton");
		Assert.Equal("Wybor_Trybu_Gry", Application.loadedLevelName);
	}

	[Fact]
	public void BuyingCarTwoTakes20000OrChangesNothing(){
		// 19999 is one short of the 20000 price.
		string prefs = Boot(19999);
		ToCars();
		Do("click right", "click buy1");
		var showroom = Get<PresentationObj>();
		Assert.True(showroom.info.activeSelf);
		Do("click buy2");
		Assert.True(showroom.info.activeSelf && showroom.Locked.enabled && GM.secondLocked);
		Assert.Equal(19999, GM.cashCount);
		Do("click canelFunction");
		Assert.False(showroom.info.activeSelf);
		GM.cashCount = 25000;
		Do("click buy1", "click buy2");
		Assert.False(showroom.info.activeSelf || showroom.Locked.enabled || GM.secondLocked);
		// 25000 − 20000 = 5000. The reboot on the same file shows the cash and the unlock were
		// both saved.
		Assert.Equal(5000, GM.cashCount);
		Boot(0, 0, prefs);
		Assert.Equal(5000, GM.cashCount);
		Assert.False(GM.secondLocked);
	}

	[Fact]
	public void PlayStartsTheChosenModeWithAnUnlockedCar(){
		Boot();
		ToCars();
		// The second car is still locked, so Play stays in the car choice.
		Do("click right", "click Play");
		Assert.Equal("Wybor_Pojazdu", Application.loadedLevelName);
		Do("click left", "click Play");
		Assert.Equal("Scena_Gra", Application.loadedLevelName);
		Assert.False(GM.survivalMod);
		// Copies keep the prefab's name, so the name tells which car was spawned.
		Assert.Equal("Car1", Get<Car>().gameObject.name);
		Boot(0, 1);
		ToCars("CheckPointMod");
		Do("click right", "click Play");
		Assert.Equal("Scena_Gra2", Application.loadedLevelName);
		Assert.False(GM.checkPointMod);
		Assert.Equal("Car2", Get<Car>().gameObject.name);
		Assert.Equal(0, Get<Car>().transform.position.z);
	}

	[Fact]
	public void CarDrivesAndTurnsWithTheCameraBehind(){
		Boot();
		ToCars();
		Do("click Play", "wait 1");
		Transform car = Get<Car>().transform;
		// At precision 0 this means about 15 units in 1 s, which is 50 frames.
		Assert.Equal(15, car.position.z, 0);
		Do("hold d 0.9");
		Assert.Equal(1, (car.rotation * Vector3.forward).x, 2);
		// Each click runs a frame after its call. RightIn's frame plus 0.88 s (44 frames) makes 45
		// turning frames, the same as hold d 0.9, so the button turn should match the key turn.
		Do("hold a 0.9", "click RightIn", "wait 0.88", "click RightOut");
		Assert.Equal(1, (car.rotation * Vector3.forward).x, 2);
		Do("click LeftIn", "wait 0.88", "click LeftOut", "wait 0.1");
		Assert.Equal(1, (car.rotation * Vector3.forward).z, 2);
		Transform camera = Get<CameraFollow>().transform;
		Assert.True(camera.position.z < car.position.z && camera.position.z > 0);
	}

	[Fact]
	public void MenuLeavesARun(){
		Boot();
		ToCars();
		Do("click Play", "click Menu");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PoliceSpawnChaseAndStopTheCar(){
		Boot();
		ToCars();
		// 3.1 s is 155 frames, and exactly one police car is expected by then.
		Do("click Play", "wait 3.1");
		Car car = Get<Car>();
		Assert.Equal(1, Count("Dangerous"));
		Transform police = GameObject.FindWithTag("Dangerous").transform;
		Vector3 start = police.position;
		Do("wait 1");
		// At speed 17, a police car closes at most 17 units in 1 s of straight moving, so it must
		// have gained more than 15 on the car.
		Assert.True(Vector3.Distance(police.position, car.transform.position) < Vector3.Distance(start, car.transform.position) - 15);
		Until(() => car.speedM <= 0);
		// The explosion checked is the one copied with the car, so it is in the scene, unlike the
		// prefab's.
		Assert.True(car.bum.activeSelf && GameObject.scene.Contains(car.bum));
		Assert.Equal(car.transform.position.ToString(), car.bum.transform.position.ToString());
	}

	[Fact]
	public void NoMoreThan30Police(){
		Boot();
		ToCars();
		Do("click Play");
		((NavMeshAgent)Get<EnemyManager>().enemy.GetComponent(typeof(NavMeshAgent))).speed = 0;
		// The prefab's speed was set to 0, and copies take that field, so no police car reaches
		// the car and spawning runs the full 100 s; the count must stop at 30.
		Do("wait 100");
		Assert.Equal(30, Count("Dangerous"));
	}

	[Fact]
	public void SurvivalPaysForTenSecondsOrMoreOnceAndReloads(){
		string prefs = Boot();
		ToCars();
		// hold d 1.8 is 90 frames, twice the quarter turn of hold d 0.9, so the car heads back
		// toward the police and is stopped early.
		Do("click Play", "hold d 1.8");
		UI_Script ui = Get<UI_Script>();
		Until(() => ui.car.speedM <= 0);
		Assert.True(ui.timer1 < 10);
		Do("wait 0.1");
		Assert.Equal(0, GM.cashCount);
		Assert.Equal(ui.timer1, GM.bestTime);
		// By now the scene has reloaded with a new UI_Script, so it is fetched again.
		Do("wait 1.5");
		ui = Get<UI_Script>();
		Assert.Equal("Scena_Gra", Application.loadedLevelName);
		Until(() => ui.car.speedM <= 0);
		float time = ui.timer1;
		Do("wait 1");
		Assert.Equal("Time: " + time, ui.TimerText.text);
		Assert.Equal("Best Time: " + time, ui.BestTimeText.text);
		// Pay is the whole part of 25 per second survived; for example, 12.4 s gives 310.
		Assert.Equal("Cash: " + (int)(time * 25), ui.CashText.text);
		Boot(0, 0, prefs);
		Assert.Equal(time, GM.bestTime);
		Assert.Equal((int)(time * 25), GM.cashCount);
	}

	[Fact]
	public void CheckPointsPayAfterTheFirstThenTheTimeRunsAndTheBestCountLasts(){
		string prefs = Boot();
		ToCars("CheckPointMod");
		// At about 15 units a second, 10 s reaches z 150, past seven checkpoints (20 to 140). The
		// expected 600 fits 100 for each after the first.
		Do("click Play", "wait 10");
		UI_Script ui = Get<UI_Script>();
		Assert.Equal(0, ui.timer1);
		Assert.Equal(600, GM.cashCount);
		// By 21 s the car is past z 300, so all 15 are collected and gone. 14 × 100 = 1400, and
		// only then does the timer run.
		Do("wait 11");
		Assert.Equal("15 /15", ui.CheckPointT.text);
		Assert.Equal(0, Count("CheckPoint"));
		Assert.Equal(1400, GM.cashCount);
		Assert.True(ui.timer1 > 0);
		Until(() => ui.car.speedM <= 0);
		int pay = (int)(ui.timer1 * 25);
		Do("wait 1");
		Assert.Equal(1400 + pay, GM.cashCount);
		Assert.Equal(15, GM.bestCheckPoint);
		// After the reload, a second run is ended early the same way, and the best count must
		// still read 15 afterwards.
		Do("wait 0.5", "hold d 1.8");
		Until(() => Get<Car>().speedM <= 0);
		Do("wait 1.6", "click Menu", "click Play", "click CheckPointMod");
		Assert.EndsWith("collected: 15", Get<WyborTrybuGryNewBehaviourScript>().Info.text);
		Boot(0, 0, prefs);
		Assert.Equal(15, GM.bestCheckPoint);
		Assert.Equal(1400 + pay, GM.cashCount);
	}
}
