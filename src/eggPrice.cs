/// <summary>A price: type 0 is money and 1 gems.</summary>
public class eggPrice {
	public string price;
	public int type;
}
