// Stand-in for the app store's billing service (in-app purchases). Nothing can be bought here:
// every product answers unpaid. Only a test's own call may mark a product as bought.
using System.Collections.Generic;

public static class Billing
{
    private static HashSet<string> m_bought = new HashSet<string>();

    public static bool IsBought(string productId)
    {
        return m_bought.Contains(productId);
    }

    public static void SetBoughtForTest(string productId, bool bought)
    {
        if (bought)
            m_bought.Add(productId);
        else
            m_bought.Remove(productId);
    }
}
