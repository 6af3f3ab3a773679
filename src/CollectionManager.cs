using System.Collections.Generic;

/// <summary>
/// The player's card collections: one CollectionData per series of CollectionTBL. The series
/// already rewarded come with login; owned cards fill the others, and a series whose cards are
/// all there waits for its reward.
/// </summary>
public class CollectionManager : Singleton<CollectionManager>
{
    private readonly Dictionary<int, CollectionData> dicCollection = new Dictionary<int, CollectionData>();

    /// <summary>Builds every series; those listed were rewarded already.</summary>
    public void SettingInitCollection(List<int> lstComplete)
    {
        dicCollection.Clear();
        foreach (int id in CollectionTBL.GetCollectionIDList())
        {
            CollectionData data = new CollectionData(id, lstComplete != null && lstComplete.Contains(id));
            if (data.isValid) dicCollection[id] = data;
        }
    }

    public CollectionData GetMyCollectionInfo(int collectionUID)
    {
        CollectionData data;
        return dicCollection.TryGetValue(collectionUID, out data) ? data : null;
    }

    public List<CollectionData> GetCollectionList()
    {
        return new List<CollectionData>(dicCollection.Values);
    }

    public void SettingRewardCollection(int collectionUID)
    {
        CollectionData data = GetMyCollectionInfo(collectionUID);
        if (data != null) data.OnState(CollectionSeriesData.State.Complete);
    }

    /// <summary>Fills the series with the cards owned at login.</summary>
    public void CheckingCardLogin(List<PlayerBase> cards)
    {
        if (cards == null) return;
        foreach (PlayerBase card in cards) CheckingCard(card);
    }

    /// <summary>A card gained or grown: it may fill a series not yet complete.</summary>
    public void CheckingCard(PlayerBase card)
    {
        if (card == null) return;
        foreach (CollectionData data in dicCollection.Values)
            if (data.State != CollectionSeriesData.State.Complete)
                data.CheckingCollection2PB(card);
    }

    /// <summary>After a match reward the lineup's cards have grown, so all owned cards are checked again.</summary>
    public void CheckingCard(Match.GameReward reward)
    {
        CheckingCardLogin(Singleton<CardManager>.Inst.cards.cards);
    }

    /// <summary>A card left the inventory: the series it filled lose it.</summary>
    public void CheckingDeleteCard(PlayerBase card)
    {
        if (card == null) return;
        foreach (CollectionData data in dicCollection.Values)
            if (data.State != CollectionSeriesData.State.Complete)
                data.CancleCollection2IQID(card.uniqueID);
    }

    /// <summary>True when some series waits for its reward.</summary>
    public bool GetNotice()
    {
        foreach (CollectionData data in dicCollection.Values)
            if (data.State == CollectionSeriesData.State.NeedReward) return true;
        return false;
    }
}
