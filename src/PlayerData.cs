/*
 * Keeps the player's trains and the current index; GetCurrentTrain throws when the index lies
 * outside Trains.
 */
using UnityEngine;

public class PlayerData
{
    public TrainData[] Trains;
    public int CurrentTrain;

    public TrainData GetCurrentTrain()
    {
        return Trains[CurrentTrain];
    }
}

public class TrainData
{
    public Sprite Logo;
    public int MaxPassengers;
}
