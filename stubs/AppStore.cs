// Stand-in for the phone's app store and its in-app purchases. No store is reached from here: a
// purchase answers unpaid, unless a test has called AnswerPaidInThisTest for its own run.
using UnityEngine;

public static class AppStore
{
    static bool paid;

    public static void AnswerPaidInThisTest()
    {
        paid = true;
    }

    public static bool Purchase(string productId)
    {
        Debug.Log("app store: " + productId + (paid ? " paid" : " not paid"));
        return paid;
    }
}
