/*
 * Holds one motorbike record as plain fields with no logic. These cover its key and shown model,
 * unlock and price fields, an upgrade level and cost, speed and handling with their add values,
 * dust and shout speeds, and paint and wheel lists. It also keeps a now and a temp item for each
 * of paint and wheel.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A motorbike of the Car schema: its show model, unlock ways and prices, stats and gear.
    /// </summary>
    public class GDECarData
    {
        public string Key;
        public string toshow;
        public bool isunlcok;
        public bool coinORdollar;
        public bool watchad;
        public int money;
        public string buyItNowPrice;
        public string buyItNowKey;
        public string fullUpdatekey;
        public int upDateMoney;
        public int nowLevel;
        public float speed;
        public float speedAdd;
        public float handl;
        public float handlAdd;
        public float dustMinSpeed;
        public float dustMaxSpeed;
        public float sayYahooTargetSpeed;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
        public GDEItemData temppaint;
        public GDEItemData tempwheel;
    }
}
