using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelsaTra
{
    /// <summary>
    /// What each product needs beyond ITEM_COLLECTION: its own panels, colour panel, second work
    /// area and variants, from the list of items set in the scene.
    /// </summary>
    public class ItemLauncher : MonoBehaviour
    {
        [Serializable]
        public class Item
        {
            public int Index;
            public bool ColorPanel;
            public bool TwoSided;
            public List<GameObject> Panels = new List<GameObject>();
            public List<GameObject> Varients = new List<GameObject>();
        }

        public static ItemLauncher Instance;
        // Front and back material of item 51.
        public Material[] Mug_52_Sock_Extra_Mats;
        public List<Item> Items = new List<Item>();

        void Awake()
        {
            Instance = this;
        }

        Item Find(int num)
        {
            return Items.Find(item => item.Index == num);
        }

        public bool Color_Panel(int num)
        {
            Item item = Find(num);
            return item != null && item.ColorPanel;
        }

        public bool Two_side_Panel(int num)
        {
            Item item = Find(num);
            return item != null && item.TwoSided;
        }

        // Shows the panels of item num and hides those of every other item.
        public void Panels(int num)
        {
            foreach (Item item in Items)
            {
                foreach (GameObject panel in item.Panels)
                {
                    panel.SetActive(false);
                }
            }
            Item shown = Find(num);
            if (shown != null)
            {
                foreach (GameObject panel in shown.Panels)
                {
                    panel.SetActive(true);
                }
            }
        }

        // Shows the chosen variant of the item and hides its others.
        public void ChangeVarient(int cup, int varient)
        {
            Item item = Find(cup);
            if (item == null)
            {
                return;
            }
            for (int i = 0; i < item.Varients.Count; i++)
            {
                item.Varients[i].SetActive(i == varient);
            }
        }
    }
}
