/// <summary>
/// Checks a purchase of the selected slot of a goods entry against the user's balance in its
/// currency, then sends the shop buy packet. Gold, diamond, mileage and club gold compare the
/// slot's sale price with the matching balance, and a shortfall shows a message and returns false.
/// Direct purchases go through GoodsManager with the charge table's product ID and return without a
/// shop packet.
/// </summary>
public class PurchaseManager {
    /// <summary>
    ///  goods정보를 기반으로 재화에 맞는 구매패킷을 보낸다
    /// </summary>
    /// <param name="goods">구매하려는 목록</param>
    public static bool Purchase(GoodsData goods, ClubMemberLevel level = ClubMemberLevel.None)
    {
        if (goods == null)
            return false;

        // An index at or past the slot count has no price to check, so the purchase is refused.
        if (goods.slotData.Count <= goods.selSlotIndex)
            return false;

        switch (goods.buyMethod)
        {
            case GoodsBuyMethod.Gold:
                {
                    long userPoint = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_POINT);
                    if (userPoint < goods.slotData[goods.selSlotIndex].salePrice)
                    {
                        MessageUI.Active(936352, 2f, true, false, null, true);
                        return false;
                    }

                }
                break;
            case GoodsBuyMethod.Diamond:
                {
                    long userCash = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_CASH);
                    if (userCash < goods.slotData[goods.selSlotIndex].salePrice)
                    {
                        MessageUI.Active(936353, 2f, true, false, null, true);
                        return false;
                    }
                }
                break;
            case GoodsBuyMethod.Mileage:
                {
                    long mileage = Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.eGM_MILEAGE);
                    if (mileage < goods.slotData[goods.selSlotIndex].salePrice)
                    {
                        MessageUI.Active(936354, 2f, true, false, null, true);
                        return false;
                    }
                }
                break;
            case GoodsBuyMethod.ClubGold:
                {
                    // A user outside any club skips the balance check and still reaches the buy
                    // packet.
                    if (Singleton<ClubManager>.Inst.isJoin)
                    {
                        long clubPoint = Singleton<ClubManager>.Inst.clubBase.clubPoint;
                        if (clubPoint < goods.slotData[goods.selSlotIndex].salePrice)
                        {
                            MessageUI.Active(970210, 2f, true, false, null, true);
                            return false;
                        }
                    }
                }
                break;
            case GoodsBuyMethod.Directly:
                {
                    // Looked up by charge ID for the configured store; a missing entry returns
                    // false.
                    NewChargeData data = ChargeTBL.GetData(goods.chargeID, AppConfig.goodsMarket);
                    if (data == null)
                        return false;

                    //바로구매 -> goods매니저에 converting 명령
                    Singleton<GoodsManager>.Inst.Purchase(data.productID, null);

                    return true;
                } 
        }

        //구매패킷을 보낸다
        Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_BUY(goods.goodsID, goods.selSlotIndex, goods.selOption, level);

        // Reaching here means the buy packet was sent, including for buy methods with no case
        // above.
        return true;
    }
}
