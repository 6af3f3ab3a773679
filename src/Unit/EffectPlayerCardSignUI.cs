/*
 * Draws the player's sign mark on a card through two sign units, an animated one and a still one,
 * which get the same texture. Apply first hides the component and looks up the player's kind data.
 * Only when that kind has isPlayerSign set does it give the sign texture from Card.Utility to both
 * units and show the component. SetSignAnimation then shows exactly one of the two units. Each
 * unit makes its own copies of the mask materials on first use, and OnDestroy destroys those
 * copies.
 */
using UnityEngine;

namespace Unit
{
    //==========================================
    /// <summary>
    /// キャラ印エフェクト.
    /// </summary>
    public class EffectPlayerCardSignUI : UIBase
    {
        /// <summary>
        /// One set of sign textures under a root object. The mask and loop textures get their own
        /// Material instances, so setting the sign texture on them leaves the source materials in
        /// Card.Resc unchanged.
        /// </summary>
        [System.Serializable]
        public class SignUnit
        {
            [SerializeField] GameObject root;
            [SerializeField] UITexture tex2D_Mask;
            [SerializeField] UITexture tex2D_Front;
            [SerializeField] UITexture tex2D_Loop;

            public Material mat_Mark  { get; private set; }
            public Material mat_Front { get; private set; }
            public Material mat_Loop  { get; private set; }

            //------------------------------
            public void Init()
            {
                // The null check on each material lets Init run on every Apply while making at
                // most one copy per texture.
                if(null != tex2D_Mask && null == this.mat_Mark)
                {
                    this.mat_Mark      = Object.Instantiate<Material>(Card.Resc.uiSignMaskMaterial1);
                    tex2D_Mask.material = this.mat_Mark;
                }
                if(null != tex2D_Front)
                {
                    // The front texture keeps its existing material rather than a copy, so
                    // OnDestroy does not destroy it.
                    this.mat_Front = tex2D_Front.material;
                }
                if(null != tex2D_Loop && null == this.mat_Loop)
                {
                    this.mat_Loop     = Object.Instantiate<Material>(Card.Resc.uiSignMaskMaterial2);
                    tex2D_Loop.material = this.mat_Loop;
                }
            }

            public void Apply(PlayerBase player)
            {
                Init();

                Texture signSprite = null;
                Card.Utility.SetPlayerSign(ref signSprite, UnitEnum.Size.Large, player);

                // If no sign texture is found, the materials and the front texture keep whatever
                // they showed before.
                if(null != signSprite)
                {
                    if(null != this.mat_Mark)
                    {
                        this.mat_Mark.SetTexture("_Mask", signSprite);
                    }

                    if(null != this.mat_Loop)
                    {
                        this.mat_Loop.SetTexture("_Mask", signSprite);
                    }

                    if(null != tex2D_Front)
                    {
                        tex2D_Front.mainTexture = signSprite;
                    }
                }
            }

            public void SetActive(bool bActive)
            {
                UIUtil.SetActive(this.root, bActive);
            }
        }

        [SerializeField] SignUnit signUnits;

        [SerializeField] SignUnit noneAnimSign;


        public void Apply(PlayerBase player)
        {
            // Hiding the component first means that a null player, an unknown kind, or a kind
            // without a sign all leave it hidden.
            SetActive(false);

            if (null != player)
            {
                PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
                if (null != kindData)
                {
                    if(kindData.isPlayerSign)
                    {
                        signUnits.Apply(player);
                        noneAnimSign.Apply(player);
                    }

                    SetActive(kindData.isPlayerSign);                           
                }
            }
        }

        public void SetSignAnimation(bool bAnim)
        {
            if(null != signUnits)
            {
                signUnits.SetActive(bAnim);
            }

            if (null != noneAnimSign)
            {
                noneAnimSign.SetActive(!bAnim);
            }
        }

        void OnDestroy()
        {
            DestroyMaterials(signUnits);
            DestroyMaterials(noneAnimSign);
        }

        private static void DestroyMaterials(SignUnit unit)
        {
            if(null == unit)
            {
                return;
            }
            if(null != unit.mat_Mark)
            {
                Object.Destroy(unit.mat_Mark);
            }
            if(null != unit.mat_Loop)
            {
                Object.Destroy(unit.mat_Loop);
            }
        }
    }
}
