/*
 * Builds a world along this transform's z axis from pooled land tiles, scenery objects and a fixed
 * set of stations. Init resets the pools and counters, creates the station instances on its first
 * call only, hides them, then restarts three coroutines: land placement each second, scenery and
 * station placement every 0.2 seconds, and random rain toggling. Both placement loops read this
 * transform's z to decide how far the world must be filled. They keep in _landGeneratedUntil and
 * _objectsGeneratedUntil where they stopped. Station queries pick the active station with the
 * lowest z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class WorldController : MonoBehaviour
{
    [Inject] private RainController _rain;
    [Inject] private DiContainer _container;

    [Inject] private GOStack<LandTileController> _landTiles;
    [Inject] private GOStack<WorldObjectController> _landObjects;

    private List<StationController> _stations;
    public float TileSize = 100;
    public float MaxDistanceBetweenObjects = 10;
    public float VisibleAreaTiles = 500;
    public float VisibleArea = 300;

    [Inject] private ObjectCollection _objectsSprites;
    [Inject] private IStaticDataManager _constData;

    public int MinStationDistance = 200;
    public int MaxStationDistance = 400;
    

    private Transform _worldTransform;
    private bool _isInited = false;

    private int _landGeneratedUntil;
    private int _objectsGeneratedUntil;
    private int _nextStationPosition;

    private bool _isFirstTime = true;

    private int _maxPassengers;

    /// <summary>
    /// Stays hidden and one unit down until Init runs; Init activates it on its first call.
    /// </summary>
    private void Awake()
    {
        gameObject.SetActive(false);
        transform.position = new Vector3(0, -1, 0);
    }

    /// <summary>
    /// Can be called again to restart a run: pools and counters reset every time, while the
    /// stations made on the first call are reused.
    /// </summary>
    public void Init(int maxPassengers)
    {
        _maxPassengers = maxPassengers;

        _landTiles.Reset();
        _landObjects.Reset();
        _isFirstTime = true;

        _landGeneratedUntil = 0;
        // Scenery starts five slots below zero, which is z = -50 with the default spacing of 10.
        _objectsGeneratedUntil = -5;
        _rain.gameObject.SetActive(false);

        if (!_isInited)
        {
            _isInited = true;
            gameObject.SetActive(true);
            _worldTransform = transform;
            _landTiles.Init(transform, null, 6);
            _landObjects.Init(transform, null, 20);

            _stations = new List<StationController>();
            for (int i = 0; i < _objectsSprites.Stations.Length; i++)
            {
                GameObject st = Instantiate(_objectsSprites.Stations[i]);
                st.transform.SetParent(transform);
                _stations.Add(st.GetComponent<StationController>());
            }
        }

        for (int i = 0; i < _stations.Count; i++)
        {
            _stations[i].gameObject.SetActive(false);
        }

        // With the default spacing the first station lands at slot -3, z = 0, because (-3 + 3) *
        // 10 = 0 is the first slot position above -2.
        _nextStationPosition = -2;

        // Stopping first keeps a repeated Init from running two copies of each loop.
        StopAllCoroutines();
        StartCoroutine(GenerateLandTiles());
        StartCoroutine(GenerateObjectTiles());
        StartCoroutine(WeatherSetter());
    }

    /// <summary>
    /// Returns the active station with the lowest z, or null if none is active; onlyPositive also
    /// skips stations at z &lt;= 0.
    /// </summary>
    public StationController GetNextStation(bool onlyPositive = false)
    {
        StationController nextStation = null;

        for (int i = 0; i < _stations.Count; i++)
        {
            if (!_stations[i].gameObject.activeSelf) continue;

            if (nextStation != null)
            {
                if (_stations[i].transform.position.z >= nextStation.transform.position.z) continue;
            }

            if (onlyPositive)
            {
                if (_stations[i].transform.position.z <= 0) continue;
            }

            nextStation = _stations[i];
        }

        return nextStation;
    }

    public float GetDistanceToNextStation(bool onlyPositive = false)
    {
        StationController st = GetNextStation(onlyPositive);
        if (st != null)
        {
            // With no active station the result is float.MaxValue, which the range checks below
            // reject.
            return st.transform.position.z + 7;
        }
        return float.MaxValue;
    }

    public bool IsTrainAtStation(bool bigRange = false)
    {
        float dist = GetDistanceToNextStation();
        // The default range is (-20, 8) and bigRange widens it to (-30, 40); a station at z = -10
        // gives -10 + 7 = -3, inside both.
        return dist < (bigRange ? 40 : 8) && dist > (bigRange ? -30 : -20);
    }

    private IEnumerator GenerateLandTiles()
    {
        var delay = new WaitForSeconds(1);
        while (true)
        {
            // Tiles needed to cover VisibleAreaTiles: at z = 0 with defaults, -ceil((0 - 500) /
            // 100) = 5, so tiles 0 to 4; at z = -250, -ceil(-7.5) = 7, adding tiles 5 and 6.
            int needGenerate = -Mathf.CeilToInt((_worldTransform.position.z - VisibleAreaTiles) / TileSize);

            for (int i = _landGeneratedUntil; i < needGenerate; i++)
            {
                LandTileController landTile = _landTiles.Get();
                landTile.transform.SetParent(_worldTransform);
                landTile.transform.localPosition = new Vector3(0, 0, i * TileSize);
                landTile.gameObject.SetActive(true);
            }

            _landGeneratedUntil = needGenerate;

            yield return delay;
        }
    }

    private IEnumerator GenerateObjectTiles()
    {
        var delay = new WaitForSeconds(0.2f);
        while (true)
        {
            // At z = 0 with defaults this is -ceil((0 - 300) / 10) = 30, so the first pass fills
            // slots -5 to 29.
            int needGenerate = -Mathf.CeilToInt((_worldTransform.position.z - VisibleArea) / MaxDistanceBetweenObjects);
            // Taken once per pass; placed stations are removed from it so none is placed twice in
            // one pass.
            var availableStations = _stations.FindAll(s => !s.gameObject.activeSelf);

            int i;
            for (i = _objectsGeneratedUntil; i < needGenerate; i++)
            {
                // A station goes three slots ahead once that z passes _nextStationPosition. Only
                // inactive stations count, so a station sits out until it is deactivated.
                if (availableStations.Count > 0 && (i + 3) * MaxDistanceBetweenObjects > _nextStationPosition)
                {
                    var st = availableStations[Random.Range(0, availableStations.Count)];
                    availableStations.Remove(st);
                    st.Init(new Vector3(0, 0, (i + 3) * MaxDistanceBetweenObjects), _constData, _maxPassengers, true);
                    // Integer Random.Range excludes its top value, so the mark moves on by 200 to
                    // 399.
                    _nextStationPosition += Random.Range(MinStationDistance, MaxStationDistance);
                    // Together with the loop's own increment, slots i to i+6, centred on the
                    // station at i+3, get no scenery.
                    i += 6; 
                    continue;
                }
                // Picks uniformly over both lists together; indices past the end of Objects map
                // into PrefabObjects.
                int count = _objectsSprites.Objects.Count + _objectsSprites.PrefabObjects.Count;
                int objIndex = Random.Range(0, count);

                WorldObject worldObject = objIndex >= _objectsSprites.Objects.Count ? _objectsSprites.PrefabObjects[objIndex - _objectsSprites.Objects.Count] : _objectsSprites.Objects[objIndex];

                WorldObjectController objTile = _landObjects.Get();
                objTile.transform.SetParent(_worldTransform);
                objTile.transform.localPosition = new Vector3(0, 0, i * MaxDistanceBetweenObjects) + worldObject.GetOffset();
                objTile.gameObject.SetActive(true);
                // The second argument is false only for objects placed in the first pass after
                // Init.
                objTile.Init(worldObject, !_isFirstTime);
            }

            // Saving i rather than needGenerate keeps any overshoot from a station skip, so the
            // next pass starts after those slots.
            _objectsGeneratedUntil = i;
            _isFirstTime = false;
            yield return delay;
        }
    }

    /// <summary>
    /// Init switched the rain off; after each random wait of 5 to 60 seconds it flips on or off.
    /// </summary>
    private IEnumerator WeatherSetter()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(5f, 60f));
            _rain.gameObject.SetActive(!_rain.gameObject.activeSelf);
        }
        
    }
}
