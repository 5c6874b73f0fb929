/// <summary>
/// Chapter attributes whose value needs converting, by attribute uid (ChapterAttribute switches
/// on the uid). Receive_Output: the customer income factor (uid 101, stored in 1/10000 steps);
/// Interaction_Count: the vending machine bonus (uid 5, same steps);
/// Solicit_Consumer_Extra_Output: the spawn rate (uid 2, customers per second, shown against the
/// base 0.5).
/// </summary>
public enum ChapterConfigType
{
    Solicit_Consumer_Extra_Output = 2,  // 招揽顾客
    Interaction_Count = 5,              // 互动次数
    Receive_Output = 101                // 接待产出
}
