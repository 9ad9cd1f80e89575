/// <summary>
/// IAP products, index into CSIAP.s_productIds / s_productIds1758 / s_price / s_exchange
/// </summary>
public enum IAP_PRODUCT
{
	CHILDHOOD_COIN_1 = 0,
	CHILDHOOD_COIN_5,
	CHILDHOOD_COIN_10,
	CHILDHOOD_COIN_25,
	CHILDHOOD_COIN_50,
	GAME_COIN_1,
	GAME_COIN_5,
	GAME_COIN_10,
	GAME_COIN_25,
	GAME_COIN_50,

	//store pages: first and fifth item of each coin kind (CSIAPStoreScript lists start..end)
	BUY_CHILDHOOD_COIN_1 = CHILDHOOD_COIN_1,
	BUY_CHILDHOOD_COIN_5 = CHILDHOOD_COIN_50,
	BUY_GAME_COIN_1 = GAME_COIN_1,
	BUY_GAME_COIN_5 = GAME_COIN_50,
}
