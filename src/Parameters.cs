/*
 * Declares the settings block held in AuthenticateUser.Parameters. JsonUtility fills the fields by
 * exact, case-sensitive name, so keys such as cc_OptimizerAccuracy must match the JSON letter for
 * letter. A JSON key with no matching field is ignored, and a field with no key keeps its default.
 */
using UnityEngine;

[System.Serializable]
public class Parameters
{
    public bool cc_hasFrame;
    public int cc_remnant;
    public int cc_sawWidth;
    public int cc_barJoinType;
    public int cc_stockLength;
    public bool cc_optimizerWithWH;
    public bool cc_optimizerWithBom;
    public bool cc_allowDeleteOrder;
    public bool cc_optimizerWithColor;
    public int cc_aluingotPrice;
    public bool cc_useAluingotPrice;
    public bool cc_deleteOnlyOwner;
    /// <summary>
    /// A double, so fractional areas survive. Int settings such as cc_sawWidth hold whole numbers
    /// only.
    /// </summary>
    public double cc_glassMiniArea;
    public bool cc_useCostMetrePrice;
    public int cc_defaultLeafOpenWay;
    public string cc_defaultBeads;
    public string cc_defaultPushHandle;
    public double cc_aluingotPriceRebate;
    public int cc_areaDecimalPlaces;
    public int cc_amountDecimalPlaces;
    public bool cc_autoMatchBead;
    public double cc_alumMeterWeightRatio;
    public bool cc_autoSetUDAlignment;
    public bool cc_hasOuterFrame;
    public bool cc_hasFlip;
    public int cc_leafAuxLineType;
    public bool cc_showPerspectiveTrans;
    public string cc_productNameUse;
    public bool cc_allowDrawLeafDim;
    public bool cc_showGlassMaterial;
    public bool cc_autoSetCoverBar;
    public int cc_agentAccountCount;
    /// <summary>
    /// Kept as text; nothing in this class checks its value against the allowed open ways.
    /// </summary>
    public string cc_defaultThreeOpenway;
    public int cc_gasketMeterWeightRatio;
    public bool cc_checkProfileOnSavingOrder;
    public bool cc_showWidthContainedByCouple;
    public int cc_curveMakingReserveLength;
    public int cc_inAngleMakingReserveLength;
    public bool cc_hasArcHeight;
    public string cc_orderView;
    public string cc_handledim;
    public string cc_cshenId;
    public bool cc_showFixedGlassInstallInfo;
    /// <summary>
    /// The minimum and maximum grid counts are independent ints. Nothing here ensures that the
    /// minimum does not exceed the maximum.
    /// </summary>
    public int cc_antiTheftWindowMinGrid;
    public int cc_antiTheftWindowMaxGrid;
    /// <summary>
    /// These two up and down limits are ints.
    /// </summary>
    public int cc_handleMaxUpFloat;
    public int cc_handleMaxDownFloat;
    public bool cc_addonSelectFromWh;
    public bool cc_showSmallFlyScreenInPrint;
    public bool cc_allowEditFinanceGroupCode;
    public bool cc_profileSelectFromWh;
    public bool cc_glassSameSizeSameMark;
    /// <summary>
    /// The accuracy arrives as a string rather than a number, so it must be parsed before use.
    /// </summary>
    public string cc_OptimizerAccuracy;
    public bool cc_sashAnotherOpenWay;
    public bool cc_containWidthByFrame;
    public bool cc_showTopViewHandle;
    public bool cc_editDimFixGlassFirst;
    public int cc_containerDefaultAlignment;
    public bool cc_fillBarInPrint;
    public bool cc_checkOrderFormatOnSaving;
    /// <summary>
    /// cc_version is a plain int, and this class does no version checks on it.
    /// </summary>
    public int cc_version;
    public bool cc_topviewShowText;
    public bool cc_topviewShowOpenWay;
    public bool cc_topviewShowSimple;
    public bool cc_wallContainerShowText;
    public bool cc_glassPrintSpec;
    public bool cc_glassPrintName;
    public bool cc_quoteAreaIncludeSquareBar;
    public bool cc_kefushenhe;
    public bool cc_yewushenhe;
    public bool cc_glass_allshowblind;
    public bool cc_orderAreaWidthCount;
    public bool cc_showWidthContainedByCorner;
    public bool cc_containWidthByFrameCouple;
    public bool cc_autoMatchProfile;
    public bool cc_mullionAlignToFrame;
    public bool cc_recalcJoinTypeByTopbarAndBottombar;
    /// <summary>
    /// cc_vipCustomer is an int, not a bool like most flags here.
    /// </summary>
    public int cc_vipCustomer;

    public string cc_fogPrefix;

    public string cc_prefix_finance;

    public string cc_prefix_order;
    public string cc_cornerType;
    public string cc_innerOpen;
    public string cc_outterOpen;
    public bool cc_showCoverWall;
    public bool cc_showSteelTypeOnGlass;
    public bool cc_allowFineReport;
    public bool cc_isPrintProjectPicture;
    public bool cc_useNewMoneySetting;
    public bool cc_showWindowHeight;
    public bool cc_hideBeadOnPrint;
    public bool cc_lookFromOutside;
    public bool cc_autoSetInOutByDoorWindow;
    public bool cc_showCornerMarking;
    public string cc_profileOrderIndex;
    public bool cc_mainNewVersion;
    public bool cc_issuborder;
    public bool cc_useNewOptimizer;
}
