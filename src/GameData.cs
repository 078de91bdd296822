/*
 * Holds level contents as plain data and keeps static player progress in PlayerPrefs. The
 * PlayerData setters write to PlayerPrefs straight away. LoadSavedData has to run before the
 * getters return saved values, and it falls back to level 1 and control type 0.
 */
using System;
using UnityEngine;

/// <summary>
/// Immutable pair of an animal name and how many of it to spawn, and ToString produces one log
/// line.
/// </summary>
public class LevelAnimalData {
	private const string LOG_FORMAT = "Name: {0}, Count: {1}\n";

	public string Name { get { return name; } }
	public int Count { get { return count; } }

	private string name;
	private int count;

	public LevelAnimalData( string name, int count ) {
		this.name = name;
		this.count = count;
	}

	public override string ToString() {
		return string.Format(LOG_FORMAT, Name, Count);
	}
}

[Serializable]
public class LevelData {
	private const string LOG_FORMAT = "AnimalCount: {0}\nRangeX: {1}\nRangeZ: {2}\nCar Position Transform: {3}\n";

	public int AnimalCount { get { return _animalCount; } }
	public float RangeX { get { return _rangeX; } }
	public float RangeZ { get { return _rangeZ; } }
	/// <summary>
	/// Name of a scene object that GameObject.Find looks up when the car is placed.
	/// </summary>
	public string CarPositionTransform { get { return _carPositionTransform; } }

	private int _animalCount;
	private float _rangeX;
	private float _rangeZ;
	private string _carPositionTransform;

	public LevelData(int animalCount, float rangeX, float rangeZ, string carPositionTransform ) {
		_animalCount = animalCount;
		_rangeX = rangeX;
		_rangeZ = rangeZ;
		_carPositionTransform = carPositionTransform;
	}

	public override string ToString() {
		return string.Format(LOG_FORMAT, AnimalCount, RangeX, RangeZ, CarPositionTransform);
	}
}

public class PlayerData {
	public static int UnlockedLevel {
		get { return _unlockedLevel; }
		set { 
			_unlockedLevel = value;
			PlayerPrefs.SetInt(Constants.UNLOCKED_LEVEL_SAVE_NAME, _unlockedLevel);
		}
	}

	public static CarControlType ControlType {
		get { return _carControlType; } 
		set { 
			_carControlType = value;
			PlayerPrefs.SetInt(Constants.CAR_CONTROL_TYPE_SAVE_NAME, (int) _carControlType);
		}
	}

	private static int _unlockedLevel;
	private static CarControlType _carControlType;

	public static void LoadSavedData() {
		_unlockedLevel = PlayerPrefs.GetInt(Constants.UNLOCKED_LEVEL_SAVE_NAME, 1);
		// The stored int is cast straight to the enum, so 0 maps to its first member.
		_carControlType = (CarControlType) PlayerPrefs.GetInt(Constants.CAR_CONTROL_TYPE_SAVE_NAME, 0);
	}
}
