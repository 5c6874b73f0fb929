namespace Consumer
{
    /// <summary>
    /// The states of a customer: walks in, waits in the queue, goes to a device, trains, leaves.
    /// </summary>
    public enum ActorStateType
    {
        Start,          // 进场
        Queue,          // 排队
        MoveEnter,      // 前往设备
        Fitness,        // 健身
        MoveEnd         // 离场
    }
}
