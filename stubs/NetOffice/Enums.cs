// Stand-in for Word as NetOffice shows it: the enums the add-in uses, with Word's own values.
namespace NetOffice.WordApi.Enums
{
    /// <summary>
    /// Most enums in this stub hold only some members of the Word or Office enum of the same name,
    /// which has more; code that names a member left out here, such as another WdGoToItem, will not
    /// compile against this stub.
    /// </summary>
    public enum WdInformation
    {
        wdActiveEndPageNumber = 3,
        wdHorizontalPositionRelativeToPage = 5,
        wdVerticalPositionRelativeToPage = 6
    }

    public enum WdLineSpacing
    {
        wdLineSpaceSingle = 0,
        wdLineSpaceAtLeast = 3,
        wdLineSpaceExactly = 4
    }

    public enum WdConstants
    {
        wdUndefined = 9999999
    }

    public enum WdEndnoteLocation
    {
        wdEndOfSection = 0,
        wdEndOfDocument = 1
    }

    public enum WdFieldType
    {
        wdFieldEmpty = -1,
        wdFieldRef = 3,
        wdFieldTOCEntry = 9,
        wdFieldPageRef = 37
    }

    public enum WdStoryType
    {
        wdMainTextStory = 1,
        wdFootnotesStory = 2,
        wdEndnotesStory = 3,
        wdCommentsStory = 4,
        wdTextFrameStory = 5,
        wdEvenPagesHeaderStory = 6,
        wdPrimaryHeaderStory = 7,
        wdEvenPagesFooterStory = 8,
        wdPrimaryFooterStory = 9,
        wdFirstPageHeaderStory = 10,
        wdFirstPageFooterStory = 11
    }

    public enum WdHeaderFooterIndex
    {
        wdHeaderFooterPrimary = 1,
        wdHeaderFooterFirstPage = 2,
        wdHeaderFooterEvenPages = 3
    }

    public enum WdGoToItem
    {
        wdGoToSection = 0
    }

    public enum WdGoToDirection
    {
        wdGoToAbsolute = 1
    }

    public enum WdUnits
    {
        wdParagraph = 4
    }

    public enum WdMovementType
    {
        wdMove = 0
    }

    public enum WdOutlineLevel
    {
        wdOutlineLevel1 = 1,
        wdOutlineLevel2 = 2,
        wdOutlineLevel3 = 3,
        wdOutlineLevel4 = 4,
        wdOutlineLevel5 = 5,
        wdOutlineLevel6 = 6,
        wdOutlineLevel7 = 7,
        wdOutlineLevel8 = 8,
        wdOutlineLevel9 = 9,
        wdOutlineLevelBodyText = 10
    }

    public enum WdBuiltinStyle
    {
        wdStyleHeading1 = -2,
        wdStyleHeading2 = -3,
        wdStyleHeading3 = -4,
        wdStyleHeading4 = -5,
        wdStyleHeading5 = -6,
        wdStyleHeading6 = -7,
        wdStyleHeading7 = -8,
        wdStyleHeading8 = -9,
        wdStyleHeading9 = -10
    }
}

namespace NetOffice.OfficeApi.Enums
{
    public enum MsoShapeType
    {
        msoTextBox = 17
    }

    public enum MsoHyperlinkType
    {
        msoHyperlinkRange = 0,
        msoHyperlinkShape = 1,
        msoHyperlinkInlineShape = 2
    }
}
