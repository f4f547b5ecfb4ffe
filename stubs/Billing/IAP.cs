// Stand-in for the in-app billing plugin: the store's product list with prices, and purchases that
// always answer unpaid (callback false with a reason), so nothing is ever owned. Only code among
// the tests may switch it to paid (Paid is internal, visible to the Tests assembly alone).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class IAP
{
    /// <summary>
    /// The products the game has asked for; the store stand-in lists each at one placeholder price.
    /// </summary>
    private static readonly Dictionary<string, string> _prices = new Dictionary<string, string>();

    /// <summary>
    /// Test-only switch: when true, purchases answer paid.
    /// </summary>
    internal static bool Paid { get; set; }

    /// <summary>
    /// Lists every product asked for, at one placeholder price.
    /// </summary>
    public static void requestProductData(string[] productIdentifiers, Action<List<IAPProduct>> completionHandler)
    {
        var products = new List<IAPProduct>();
        foreach (var id in productIdentifiers)
        {
            _prices[id] = "0.99";
            products.Add(new IAPProduct { productId = id, price = _prices[id] });
        }
        completionHandler(products);
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchase(productId, completionHandler);
    }

    public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchase(productId, completionHandler);
    }

    private static void Purchase(string productId, Action<bool, string> completionHandler)
    {
        string error = null;
        if (!_prices.ContainsKey(productId))
        {
            error = "unknown product";
        }
        else if (!Paid)
        {
            error = "not paid: billing is not available here";
        }
        Console.WriteLine("[Billing] purchase {0}: {1}", productId, error ?? "paid");
        completionHandler(error == null, error);
    }
}
