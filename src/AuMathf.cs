/*
 * Holds a singleton whose Init does nothing and whose TestMathf parses two fixed decimal strings,
 * each far beyond the range of long, into BigInteger values and logs their difference, or logs a
 * failure message if either parse fails.
 */
using System.Numerics;
using UnityEngine;

public class AuMathf : SingletonTemplate<AuMathf>
{
    public void Init() { }

    public void TestMathf()
    { 
        string needStr1 = "213909432890785430234578249307582349073480712389072348912448213909432890785430234578249307582349073480712389072348912447213909432890785430234578249307582349073480712389072338912447";
        string needStr2 = "213909432890785430234578249307582349073480712389072348912447213909432890785430234578249307582349073480712389072348912447213909432890785430234578249307582349073480712389072348912447";

        BigInteger bigNeed1 = 0;
        BigInteger bigNeed2 = 0;

        // The && short-circuits, so bigNeed2 is parsed only after bigNeed1 succeeds, and a failure
        // of either parse goes to the else branch.
        if (BigInteger.TryParse(needStr1, out bigNeed1) && BigInteger.TryParse(needStr2, out bigNeed2))
        {
            // BigInteger subtraction cannot overflow, and the result is negative when bigNeed2 is
            // the larger value.
            var difference = bigNeed1 - bigNeed2;
            Debug.Log("输入的值为：" 
                + needStr1 
                + " && "
                + needStr2
                + " \n输出的值为" 
                + difference.ToString());
        }
        else
        {
            Debug.Log("转换失败！");
        }
    }
}
