using UnityEngine;
using LitJson;

namespace DraveLio
{
    public enum StoreType
    {
        /// <summary>
        /// Dummy is 0 and therefore the default store type.
        /// </summary>
        Dummy,
        GooglePlay,
        NMPay,
        OneStore,
        Cayenne,
        TDP,
        FET, // UNKNOWN 이라는 Historical danger를 가지고 있는 iOS를 위하여, UNKNOWN 문자열 대신 FET를 Server에서 참조해 사용.
        MOLWallet,
        OneTwoCall,
        TrueMoney,
        KakaoMarket,
        Amazon,
    }
}
