// Stand-in for the ad service, which can't be had here: it serves the ads listed in Ads/ads.txt (one a
// line: aid, type, language, GIF file, address), whose GIFs are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

[Serializable]
public class AdsCell
{
    public string aid;
    public string ad_image;
    public string ad_url;
    public AdsInformation.adType type;
    public AdsInformation.lang language;
}

[Serializable]
public class AddsInfo
{
    public List<AdsCell> ads = new List<AdsCell>();
}

public class AdsInformation : MonoBehaviour
{
    public enum adType { Side, Splash, Banner }
    public enum lang { en, de }

    public static AdsInformation Instance;
    // The folder of ads.txt and its GIFs.
    public string AdsFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ads");
    public AddsInfo Ads = new AddsInfo();
    public bool Started;

    void Awake()
    {
        Instance = this;
        foreach (string line in File.ReadAllLines(Path.Combine(AdsFolder, "ads.txt")))
        {
            string[] cells = line.Split('\t');
            Ads.ads.Add(new AdsCell
            {
                aid = cells[0],
                type = (adType)Enum.Parse(typeof(adType), cells[1]),
                language = (lang)Enum.Parse(typeof(lang), cells[2]),
                ad_image = new Uri(Path.Combine(AdsFolder, cells[3])).AbsoluteUri,
                ad_url = cells[4],
            });
        }
    }

    // The first ad of that type and language, or null where there is none.
    public AdsCell GetAds(adType type, lang language)
    {
        return Ads.ads.Find(ad => ad.type == type && ad.language == language);
    }

    // The ads are on screen.
    public void StartIT()
    {
        Started = true;
    }
}
