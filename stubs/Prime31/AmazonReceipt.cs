using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AmazonReceipt
{
	public string token { get; set; }
	public string sku { get; set; }
	public string type { get; set; }
}
