/*
 * Reads level definitions from an XML text asset and spawns animals around a named level root
 * object. Start parses the XML and creates the animal list, so it must run before Generate or
 * Clear. Generate takes one level's data, places its animals along a diagonal that alternates
 * sides, and stores that data in CurrentLevelData. Clear destroys every spawned animal.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

using Random = UnityEngine.Random;

public class LevelsController : MonoBehaviour
{
    [SerializeField]
    private TextAsset _levelText;
    [SerializeField]
    private AnimalController _animalPrefab;

    private LevelData _currentLevelData;
    private XmlDocument _levelsXml;
    private List<GameObject> _allAnimals;

    public LevelData CurrentLevelData
    {
        get
        {
            return _currentLevelData;
        }
    }

    private void Start()
    {
        _levelsXml = new XmlDocument();
        _levelsXml.LoadXml(_levelText.text);
        _allAnimals = new List<GameObject>();
    }

    public void Generate(int levelIndex, System.Action<Hit_Body> onAnimalDie,
        System.Action onAnimalScare)
    {
        // The root object's name comes from LEVEL_ROOT_FORMAT and the index; its position is the
        // centre every offset is added to.
        Transform levelTransform = GameObject.Find(string.Format(Constants.LEVEL_ROOT_FORMAT, levelIndex)).transform;
        Vector3 levelCenter = levelTransform.position;

        LevelData data = GetLevelData(levelIndex);
        float offsetX = data.RangeX / data.AnimalCount;
        float offsetZ = data.RangeZ / data.AnimalCount;

        // The sign flips after each animal, so animals alternate on either side of the centre
        // while their distance grows. For example, RangeX 40, RangeZ 20 and 4 animals give offsets
        // 10 and 5, and positions (10,0,-5), (-20,0,10), (30,0,-15), (-40,0,20).
        int direction = 1;
        for (int i = 0; i < data.AnimalCount; i++)
        {
            AnimalController animal = Instantiate(_animalPrefab);
            animal.Initialise(onAnimalDie, onAnimalScare);
            animal.transform.position = levelCenter + new Vector3((i + 1) * offsetX * direction, 0,
                (i + 1) * offsetZ * -direction);
            // The int overload of Random.Range excludes its maximum, so the heading is a whole
            // degree from 0 to 359.
            animal.transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);

            _allAnimals.Add(animal.gameObject);

            direction *= -1;
        }

        _currentLevelData = data;
        Debug.Log(CurrentLevelData);
    }

    public void Clear()
    {
        for (int i = 0; i < _allAnimals.Count; i++)
        {
            // DestroyImmediate removes each animal at once rather than at frame end, so nothing is
            // left alive after the list is cleared.
            DestroyImmediate(_allAnimals[i]);
        }
        _allAnimals.Clear();
    }

    private LevelData GetLevelData(int index)
    {
        // XPath position() counts from 1, so index 1 selects the first level element. If no
        // element matches, node is null and the next lookup throws.
        var node = _levelsXml.SelectSingleNode(string.Format("//levels//level[position() = {0}]", index));

        int animalCount = int.Parse(node.SelectSingleNode(LevelXMLFormat.ANIMAL_COUNT).InnerText);
        // InvariantCulture reads the decimal point the same way whatever the device locale.
        float rangeX = float.Parse(node.SelectSingleNode(LevelXMLFormat.RANGE_X).InnerText, CultureInfo.InvariantCulture);
        float rangeZ = float.Parse(node.SelectSingleNode(LevelXMLFormat.RANGE_Z).InnerText, CultureInfo.InvariantCulture);
        string carPos = node.SelectSingleNode(LevelXMLFormat.CAR_POSITION).InnerText;

        return new LevelData(animalCount, rangeX, rangeZ, carPos);
    }
}
