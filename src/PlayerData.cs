public class PlayerData
{
    public TrainData[] Trains;
    public int CurrentTrain;

    public TrainData GetCurrentTrain()
    {
        return Trains[CurrentTrain];
    }
}
