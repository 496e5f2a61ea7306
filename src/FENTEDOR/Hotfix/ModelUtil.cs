/*
 * Gives static shortcuts to activity components held by the model. Each getter looks its component
 * up by name through Model.Instance.RetrieveComponent on every read and casts it with as. Because
 * of that cast, a getter yields null both when nothing is registered under the name and when the
 * registered object has another type. Most getters use a string literal that must match the
 * component's registered name exactly.
 */
namespace FENTEDOR.Hotfix
{
    public class ModelUtil
    {
        public static ActivityMountainComponent mountainComponent
        {
            get
            {
                // Nothing is cached: each read repeats the lookup, so keep the result in a local
                // variable when it is used several times in one place.
                return Model.Instance.RetrieveComponent("ActivityMountainComponent") as ActivityMountainComponent;
            }
        }

        public static ActivityIntimacyComponent intimacyComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent("ActivityIntimacyComponent") as ActivityIntimacyComponent;
            }
        }

        public static ActivityTameHorseComponent tameHorseComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent("ActivityTameHorseComponent") as ActivityTameHorseComponent;
            }
        }

        // 温情江南推广活动预约食材
        public static ActivityGeneralFoodComponent generalFoodComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent("ActivityGeneralFoodComponent") as ActivityGeneralFoodComponent;
            }
        }

        /// <summary>
        /// Uses the component's NAME constant instead of a literal, so the lookup key follows that
        /// constant if it changes.
        /// </summary>
        public static ActivityGeneralTaskComponent generalTaskComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent(ActivityGeneralTaskComponent.NAME) as ActivityGeneralTaskComponent;
            }
        }

        // 通用水果活动
        public static ActivityGeneralFruitsComponent generalFruitComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent("ActivityGeneralFruitsComponent") as ActivityGeneralFruitsComponent;
            }
        }

        // 限时礼包活动
        public static ActivityGeneralOnTimeGiftComponent generalOnTimeGiftComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent("ActivityGeneralOnTimeGiftComponent") as ActivityGeneralOnTimeGiftComponent;
            }
        }

        public static ActivityPuzzleComponent puzzleComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent("ActivityPuzzleComponent") as ActivityPuzzleComponent;
            }
        }

        public static ActivityPuzzleCrystalComponent crystalPuzzleComponent
        {
            get
            {
                return Model.Instance.RetrieveComponent("ActivityPuzzleCrystalComponent") as ActivityPuzzleCrystalComponent;
            }
        }

        //箭术挑战
        public static ActivityArcheryComponent archeryComponent
        {
            get { return Model.Instance.RetrieveComponent("ActivityArcheryComponent") as ActivityArcheryComponent; }
        }
    }
}
