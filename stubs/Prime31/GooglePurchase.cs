using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string orderId { get; set; }
	public string productId { get; set; }
}
