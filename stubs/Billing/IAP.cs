// Stand-in for the in-app billing plugin: the store's product list with prices, and purchases that
// always answer unpaid (callback false with a reason), so nothing is ever owned. Only code among
// the tests may switch it to paid (Paid is internal, visible to the Tests assembly alone); the
// non-consumable products sold then are kept as the store's records in purchases.json in Folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

[assembly: InternalsVisibleTo("Tests")]

public static class IAP
{
    /// <summary>
    /// Test-only switch: when true, purchases answer paid.
    /// </summary>
    internal static bool Paid { get; set; }

    /// <summary>The folder of the store's records (the host sets it to the prefs folder).</summary>
    public static string Folder { get; set; } = AppContext.BaseDirectory;

    private static string PurchasesFile
    {
        get { return Path.Combine(Folder, "purchases.json"); }
    }

    /// <summary>The non-consumable products sold to this player.</summary>
    public static string[] purchasedProducts()
    {
        return File.Exists(PurchasesFile) ? JsonSerializer.Deserialize<string[]>(File.ReadAllText(PurchasesFile)) : new string[0];
    }

    /// <summary>
    /// Lists every product asked for, at one placeholder price.
    /// </summary>
    public static void requestProductData(string[] productIdentifiers, Action<List<IAPProduct>> completionHandler)
    {
        var products = new List<IAPProduct>();
        foreach (var id in productIdentifiers)
        {
            products.Add(new IAPProduct { productId = id, price = "0.99" });
        }
        completionHandler(products);
    }

    public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        Purchase(productId, completionHandler);
    }

    public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
    {
        if (Paid)
        {
            File.WriteAllText(PurchasesFile, JsonSerializer.Serialize(purchasedProducts().Append(productId).Distinct()));
        }
        Purchase(productId, completionHandler);
    }

    private static void Purchase(string productId, Action<bool, string> completionHandler)
    {
        string error = Paid ? null : "not paid: billing is not available here";
        Console.WriteLine("[Billing] purchase {0}: {1}", productId, error ?? "paid");
        completionHandler(error == null, error);
    }
}
