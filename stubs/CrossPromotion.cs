// Stand-in for the maker's cross-promotion service: "loads" placeholder metadata, icon, banner and video (no network)
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace LormeTix.CrossPromotion
{
    public class Controller : MonoBehaviour
    {
        public static Controller instance;
        public bool isActive { get; private set; }
        public UnityEvent iconReady = new UnityEvent(), bannerReady = new UnityEvent(), videoReady = new UnityEvent();
        public UnityEvent<int> metadataReady = new UnityEvent<int>();

        [NonSerialized] string appId;
        [NonSerialized] int promoId;
        [NonSerialized] Texture2D icon, banner;
        [NonSerialized] Coroutine loading;

        void Awake() { instance = this; }

        // Loads for 1 s, then raises metadataReady(id), iconReady, videoReady, bannerReady; the banner rotates every 10 s.
        public void Init(string appId, int id)
        {
            this.appId = appId;
            promoId = id;
            if (loading != null) StopCoroutine(loading);
            loading = StartCoroutine(Load());
        }

        IEnumerator Load()
        {
            yield return new WaitForSeconds(1f);
            isActive = true;
            icon = new Texture2D(128, 128) { name = "promo-icon" };
            banner = new Texture2D(320, 100) { name = "promo-banner" };
            metadataReady.Invoke(promoId);
            iconReady.Invoke();
            videoReady.Invoke();
            bannerReady.Invoke();
            while (true)
            {
                yield return new WaitForSeconds(10f);
                bannerReady.Invoke();
            }
        }

        public Texture2D GetIcon() => isActive ? icon : null;
        public Texture2D GetBanner() => isActive ? banner : null;
        public string GetVideo() => isActive ? "file://promo-video.mp4" : "";
        // The promoted app is another app: a placeholder store address built from the caller's app id and the promo id.
        public string GetStoreURL() => "market://details?id=" + appId + ".promo" + promoId;
    }
}
