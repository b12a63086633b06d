/*
 * A power-up button: a click passes the button itself to PowerUpsInGame, and the label shows
 * whatever count it is given.
 */
using UnityEngine;

public class PowerUpInGameItem : MonoBehaviour {

	public PowerUpsController.PowerUpType powerupType;
	public UILabel amountLabel;
	public UISprite powerupIcon;
	public void OnPowerUpClick()
	{
		PowerUpsInGame.instance.OnUsePowerUp(this);
	}

	public void UpdateAmountLabel(int count)
	{
		amountLabel.text = count.ToString();
	}
}
