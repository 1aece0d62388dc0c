// Stand-in for Unity IAP (UnityEngine.Purchasing, .Extension): the builder and its products; the store knows no prices.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// The price stays empty and the product always counts as purchasable, unlike Unity IAP,
        /// which fills both from the store.
        /// </summary>
        public string localizedPriceString { get; } = "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
        }

        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; } = true;
    }

    public class ProductCollection
    {
        private readonly List<Product> all = new List<Product>();

        internal ProductCollection(IEnumerable<ProductDefinition> definitions)
        {
            foreach (ProductDefinition definition in definitions)
            {
                all.Add(new Product(definition));
            }
        }

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        private ConfigurationBuilder()
        {
        }

        public static ConfigurationBuilder Instance(Extension.IPurchasingModule first, params Extension.IPurchasingModule[] rest)
        {
            // The modules passed in are ignored.
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class StandardPurchasingModule : Extension.IPurchasingModule
    {
        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }
}
