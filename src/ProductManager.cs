/*
 * Exposes the product name set in the editor on the singleton instance. It is returned as-is, and
 * also placed inside a store product page address that ends with a slash.
 */
using UnityEngine;

public class ProductManager : SingletonBase<ProductManager> {
	//商品名を格納する変数
	public string _StrProductName = string.Empty;
	//取得する時はこっち。
	public static string productName
	{
		get {return SingletonBase<ProductManager>.instance._StrProductName;}
	}
	/// <summary>
	/// 商品ページ用
	/// 商品名で開けるように商品名を代入する
	/// これはエディタから指定する
	/// 例→"sample"
	/// </summary>
	public static string productPage
	{
		get {return "https://store.example/product/" + SingletonBase<ProductManager>.instance._StrProductName +"/";}
	}
}
