using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items) { }
	public static void initiatePurchaseRequest(string sku) { }
	public static void initiateGetUserIdRequest() { }
}
