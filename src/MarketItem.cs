/*
 * One shop entry. It shows the piece name, one armor heart per armor point, a buy button with the
 * price while the piece is locked, and a 3D preview of the piece. EnableMarketItem must run first,
 * because it sets currentInfo, which CreatePiece and OnBuyItem read.
 */
using UnityEngine;

public class MarketItem : MonoBehaviour {

	public UILabel itemName;
	public UILabel itemPrice;
	public GameObject buyButton;
	public MarketItemInfo currentInfo;
	public MeshRenderer matRenderer;
	public GameObject piece;
	public Transform piecePosition;

	public UITable heartsTable;

	public void OnCreateHearts(int lifes)
	{
		for(int i = 0; i < lifes; i++)
		{
			AddHeart();
		}
		heartsTable.repositionNow = true;
	}

	public void AddHeart()
	{
		PoolItem heart = PoolManager.Spawn("heart_armor");
		heart.trans.SetParent(heartsTable.transform);
		heart.trans.localPosition = Vector3.zero;
		heart.trans.localScale = Vector3.one;
	}

	public void EnableMarketItem(MarketItemInfo market_Item)
	{
		currentInfo = market_Item;
		itemName.text = market_Item.name;
		OnCreateHearts(RobotController.instance.GetPieceByID(currentInfo.id).armor);
		if(currentInfo.unlocked)
		{
			NGUITools.SetActive(buyButton,false);
		}
		else
		{
			NGUITools.SetActive(buyButton,true);
			itemPrice.text = market_Item.cost.ToString();
		}

		CreatePiece();
	}

	public void CreatePiece()
	{
		RobotPieceConfig rpc = RobotController.instance.GetPieceByID(currentInfo.id);
		// The preview keeps the prefab's own scale and is drawn with the market's shared unlit
		// material.
		piece = Instantiate(rpc.shopPrefab) as GameObject;
		piece.transform.SetParent(piecePosition);
		piece.transform.localPosition = Vector3.zero;
		piece.transform.localScale = rpc.shopPrefab.transform.localScale;
		piece.transform.localRotation = Quaternion.identity;
		// After the reset to identity, the preview is turned 180 degrees about Y.
		piece.transform.localRotation *= Quaternion.Euler(0,180,0);
		piece.GetComponent<Renderer>().sharedMaterial = MarketController.instance.unlitMaterial;
	}

	public void OnBuyItem()
	{
		// Equal cost and balance is enough to buy; for example, cost 50 with currency 50 passes.
		if(currentInfo.cost > VirtualCurrency.instance.currency)return;
		VirtualCurrency.instance.OnSpent(currentInfo.cost);
		NGUITools.SetActive(buyButton,false);
		MarketController.instance.OnBuyItem(currentInfo);
	}
	
}
