/*
 * Base class for lobby and shop banners. It adds level limits, a view-type bit mask, a display
 * depth and a daily flag to the image and link data of BannerParent. IsEnableView decides whether
 * a banner may show on a screen from the level range, a per-user time stored in client data under
 * BannerKey, the mask, the downloaded image file, and whether this object already showed on that
 * screen. Subclasses supply BannerKey and may narrow IsEnableView.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

public abstract class Banner : BannerParent
{
    public enum ENUM_VIEW_TYPE
    {
        NONE = 0,
        LOBBY = 1,
        SHOP = 2,
        /// <summary>
        /// The values are powers of two so ViewType can combine screens; for example, 3 means lobby
        /// and shop.
        /// </summary>
        PREMIUM_SHOP = 4
    }

    private int _No;
    private int _LimitMaxLevel;
    private int _LimitMinLevel;
    private int _ViewDepth;
    private bool _IsDailyCheck;
    private int _ViewType;

    public abstract string BannerKey { get; }


    /// <summary>
    /// Holds the screens this instance has already approved, so IsEnableView returns true at most
    /// once per view type for each banner object.
    /// </summary>
    List<ENUM_VIEW_TYPE> AlreadyViewList = new List<ENUM_VIEW_TYPE>();

    protected Banner() { }

    public Banner(int BannerNo, string ImageUrl, int LimitMaxLevel, int ViewType, int ViewDepth, int IsDaily, int LimitMinLevel)
        : this(BannerNo, ImageUrl, LimitMaxLevel, ViewType, ViewDepth, IsDaily, LimitMinLevel, null, ClickedUrl.ViewOnline.WEB)
    {
    }

    public Banner(int BannerNo, string ImageUrl, int LimitMaxLevel, int ViewType, int ViewDepth, int IsDaily, int LimitMinLevel, string LinkUrl, ClickedUrl.ViewOnline LinkType)
        : base(ImageUrl, LinkUrl, LinkType)
    {
        this._No = BannerNo;
        this._LimitMaxLevel = LimitMaxLevel;
        this._LimitMinLevel = LimitMinLevel;
        // Only 1 counts as daily; any other value gives false.
        this._IsDailyCheck = IsDaily == 1;
        this._ViewType = ViewType;
        this._ViewDepth = ViewDepth;
    }

    public int BannerNo
    {
        get
        {
            return _No;
        }
    }

    /// <summary>
    /// 0일경우 무조건, 이상 숫자 입력
    /// </summary>
    public int LimitMaxLevel
    {
        get
        {
            return _LimitMaxLevel;
        }
    }


    /// <summary>
    /// 0일경우 무조건, 이상 숫자 입력
    /// </summary>
    public int LimitMinLevel
    {
        get
        {
            return _LimitMinLevel;
        }
    }

    public int ViewType
    {
        get
        {
            return _ViewType;
        }
    }

    public int ViewDepth
    {
        get
        {
            return _ViewDepth;
        }
    }

    public bool IsDaily
    {
        get
        {
            return _IsDailyCheck;
        }
    }

    public bool IsEnableLevel
    {
        get
        {
            if (MonoSingleInstance<AccountManager>.Instance.Player.Level.Value < _LimitMinLevel)
                return false;

            // A max level of 0 or less means no upper limit here.
            return LimitMaxLevel <= 0 || MonoSingleInstance<AccountManager>.Instance.Player.Level.Value <= LimitMaxLevel;
        }
    }

    bool IsFileExist
    {
        get
        {
            // Looks for the image in the BannerImage folder under the external asset path, using
            // the name cut from the image URL.
            return File.Exists(CommonNew.StrBuilder.AppendFormat("{0}/BannerImage/{1}", GameManager.ExternalAssetPath, ImageName).ToString());
        }
    }

    public virtual bool IsEnableView(ENUM_VIEW_TYPE TargetViewType)
    {
        string tempData = SingleInstance<ClientDataManager>.Instance.getUserClientData(BannerKey);
        int viewData = 0;
        if (!string.IsNullOrEmpty(tempData))
        {
            // int.Parse throws on a stored value that is not a number; an empty value leaves 0, so
            // the time check passes.
            viewData = int.Parse(tempData);
        }
        // Here only 0 turns each level limit off. The mask test passes when the screen's bit is
        // already in ViewType: (5 | 4) == 5 passes, while (1 | 2) is 3 and so fails against 1.
        if (LimitMaxLevel == 0 || MonoSingleInstance<AccountManager>.Instance.Player.Level.Value <= LimitMaxLevel)
            if (LimitMinLevel == 0 || MonoSingleInstance<AccountManager>.Instance.Player.Level.Value >= LimitMinLevel)
                if (!AlreadyViewList.Contains(TargetViewType) && SingleInstance<GameManager>.Instance.NowTime > viewData && (ViewType | (int)TargetViewType) == ViewType && IsFileExist)
                {
                    // Reached only when the screen was not approved before, NowTime is past the
                    // stored value, the bit matches and the image file exists.
                    AlreadyViewList.Add(TargetViewType);
                    return true;
                }

        return false;
    }
}
