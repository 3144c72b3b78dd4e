// Stand-in for the app store's billing service, which can't be had here: every purchase answers unpaid.
using UnityEngine;

/// <summary>
/// Answers each purchase unpaid; only a test's own call sets <see cref="answersPaid"/>.
/// </summary>
public static class Billing
{
    public static bool answersPaid;

    public static void Purchase(string productId, System.Action<bool> onResult)
    {
        Debug.Log("Billing: " + productId + (answersPaid ? " paid" : " unpaid"));
        onResult(answersPaid);
    }
}
