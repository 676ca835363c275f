/*
 * Shows a product text field and a button that sends a canvas pay request for that product, with
 * the response going to the inherited result handler.
 */
using System;
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct = String.Empty;

        public Pay()
        {
        }

        protected override void GetGui()
        {
            LabelAndTextField("Product: ", ref this.payProduct);

            if (Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            // Only the product, the action string and a quantity of 1 are set; every other
            // optional argument is null.
            FB.Canvas.Pay(
              this.payProduct,
              "purchaseitem",
              1,
              null,
              null,
              null,
              null,
              null,
              this.HandleResult);
        }
    }
}
