using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIAB
{
	public static void init(string publicKey) { }
	public static void queryInventory(string[] skus) { }
	public static void setAutoVerifySignatures(bool shouldVerify) { }
	public static void purchaseProduct(string sku, string developerPayload) { }
	public static void consumeProduct(string sku) { }
}
