using Microsoft.Xna.Framework.Graphics;

namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// A paid product on shop page 3, as ShopHandler.CheckForPurchases lists them. There is no
    /// store here, so nothing calls that and ShopHandler.Products stays empty.
    /// </summary>
    public class InAppProduct
    {
        public string Name;
        public string Description;
        /// <summary>
        /// The price as shown, e.g. "0.79".
        /// </summary>
        public string Price;
        public string ProductId;
        public bool Enabled;
        /// <summary>
        /// The shop picture; null until LoadTexture runs.
        /// </summary>
        public Texture2D Texture;

        public InAppProduct(string name, string description, string price, string productId, bool enabled)
        {
            Name = name;
            Description = description;
            Price = price;
            ProductId = productId;
            Enabled = enabled;
        }

        /// <summary>
        /// Loads the picture for shop slot index. Every pack shows the crate the shop draws for
        /// its other page 3 items.
        /// </summary>
        public void LoadTexture(int index)
        {
            Texture = Gloable.parent.Content.Load<Texture2D>(@"imgs\gui\menu\crate");
        }
    }
}
