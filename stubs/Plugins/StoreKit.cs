// Stand-in for StoreKitBinding and StoreKitProduct (the iOS store plug-in): a product request brings no products.
public static class StoreKitBinding
{
    // Stand-in record: the product identifiers of the last request.
    public static string lastRequestedProducts;

    public static void requestProductData(string productIdentifiers)
    {
        lastRequestedProducts = productIdentifiers;
    }
}

public class StoreKitProduct
{
    public string productIdentifier;
    public string price;
    public string currencySymbol;
}
