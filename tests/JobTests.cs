// One test a job of ../shared/JOBS.md, each played through the host example's scenes with its own
// saved-progress file.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	// Saves the given progress in a new file, then boots the game on it.
	static string Boot(float cash = 0, int secondUnlocked = 0, string prefs = null){
		PlayerPrefs.path = prefs ?? Path.GetTempFileName();
		if(cash > 0) PlayerPrefs.SetFloat("Cash_Count", cash);
		if(secondUnlocked > 0) PlayerPrefs.SetInt("Second_Unlocked", secondUnlocked);
		Program.Boot(PlayerPrefs.path);
		return PlayerPrefs.path;
	}

	static void Do(params string[] commands){
		foreach(string command in commands) Program.Command(command);
	}

	static T Get<T>() where T : Component {
		foreach(GameObject o in GameObject.scene) if(o.GetComponent(typeof(T)) != null) return (T)o.GetComponent(typeof(T));
		return null;
	}

	static GameMan GM { get { return Get<GameMan>(); } }

	[Fact]
	public void BootReadsProgressKeepsGameManAndMusicAndGoesToMenu(){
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
		Do("click Play", "click SurvivalMod", "click PlayButton", "click Play", "wait 0.1");
		Assert.Equal(0, Get<Music>().Audio.volume);
		Assert.True(Get<Music_Scena_Gra>().Audio.playOnAwake);
	}

	[Fact]
	public void ModeChoiceShowsInfoAndGoesOnOnlyWithAMode(){
		Boot();
		GM.bestTime = 42;
		GM.bestCheckPoint = 9;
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
		Do("click BackButton", "click BackButton");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void CarChoiceBrowsesBetweenTwoCars(){
		Boot(300);
		Do("click Play", "click SurvivalMod", "click PlayButton", "click left");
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
		Assert.NotEqual(1, (Get<RotationCars>().transform.rotation * Vector3.forward).z, 3);
		Do("click BackButton");
		Assert.Equal("Wybor_Trybu_Gry", Application.loadedLevelName);
	}

	[Fact]
	public void BuyingCarTwoTakes20000OrChangesNothing(){
		string prefs = Boot(19999);
		Do("click Play", "click SurvivalMod", "click PlayButton", "click right", "click buy1");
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
		Assert.Equal(5000, GM.cashCount);
		Boot(0, 0, prefs);
		Assert.Equal(5000, GM.cashCount);
		Assert.False(GM.secondLocked);
	}

	[Fact]
	public void PlayStartsTheChosenModeWithAnUnlockedCar(){
		Boot();
		Do("click Play", "click SurvivalMod", "click PlayButton", "click right", "click Play");
		Assert.Equal("Wybor_Pojazdu", Application.loadedLevelName);
		Do("click left", "click Play");
		Assert.Equal("Scena_Gra", Application.loadedLevelName);
		Assert.False(GM.survivalMod);
		Assert.Equal("Car1", Get<Car>().gameObject.name);
		Boot(0, 1);
		Do("click Play", "click CheckPointMod", "click PlayButton", "click right", "click Play");
		Assert.Equal("Scena_Gra2", Application.loadedLevelName);
		Assert.False(GM.checkPointMod);
		Assert.Equal("Car2", Get<Car>().gameObject.name);
		Assert.Equal(0, Get<Car>().transform.position.z);
	}

	[Fact]
	public void CarDrivesAndTurnsWithTheCameraBehind(){
		Boot();
		Do("click Play", "click SurvivalMod", "click PlayButton", "click Play", "wait 1");
		Transform car = Get<Car>().transform;
		Assert.Equal(15, car.position.z, 0);
		Do("hold d 0.9");
		Assert.Equal(1, (car.rotation * Vector3.forward).x, 2);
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
		Do("click Play", "click SurvivalMod", "click PlayButton", "click Play", "click Menu");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
