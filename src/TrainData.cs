using UnityEngine;

public class TrainData
{
    public Sprite Logo;
    public int MaxPassengers;
}
