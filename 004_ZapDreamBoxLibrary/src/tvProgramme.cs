using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

[GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[SerializableAttribute()]
[DebuggerStepThroughAttribute()]
[DesignerCategoryAttribute("code")]
[XmlTypeAttribute(AnonymousType=true)]
public class tvProgramme {
    
    private string titleField;
    
    private string subtitleField;
    
    private tvProgrammeDesc descField;
    
    private tvProgrammeCredits creditsField;
    
    private System.UInt16 dateField;
    
    private bool dateFieldSpecified;
    
    private string[] categoryField;
    
    private tvProgrammeIcon iconField;
    
    private tvProgrammeEpisodenum episodenumField;
    
    private tvProgrammeVideo videoField;
    
    private tvProgrammeRating ratingField;
    
    private tvStarRating starRatingField;
    
    private string startField;
    
    private string stopField;
    
    private string channelField;

    public string title {
        get {
            return this.titleField;
        }
        set {
            this.titleField = value;
        }
    }
    
    [XmlElementAttribute("sub-title")]
    public string subtitle {
        get {
            return this.subtitleField;
        }
        set {
            this.subtitleField = value;
        }
    }
    
    public tvProgrammeDesc desc {
        get {
            return this.descField;
        }
        set {
            this.descField = value;
        }
    }
    
    public tvProgrammeCredits credits {
        get {
            return this.creditsField;
        }
        set {
            this.creditsField = value;
        }
    }
    
    public System.UInt16 date {
        get {
            return this.dateField;
        }
        set {
            this.dateField = value;
        }
    }
    
    [XmlIgnoreAttribute()]
    public bool dateSpecified {
        get {
            return this.dateFieldSpecified;
        }
        set {
            this.dateFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute("category")]
    public string[] category {
        get {
            return this.categoryField;
        }
        set {
            this.categoryField = value;
        }
    }
    
    public tvProgrammeIcon icon {
        get {
            return this.iconField;
        }
        set {
            this.iconField = value;
        }
    }
    
    [XmlElementAttribute("episode-num")]
    public tvProgrammeEpisodenum episodenum {
        get {
            return this.episodenumField;
        }
        set {
            this.episodenumField = value;
        }
    }
    
    public tvProgrammeVideo video {
        get {
            return this.videoField;
        }
        set {
            this.videoField = value;
        }
    }
    
    public tvProgrammeRating rating {
        get {
            return this.ratingField;
        }
        set {
            this.ratingField = value;
        }
    }
    
    [XmlElementAttribute("star-rating")]
    public tvStarRating starRating {
        get {
            return this.starRatingField;
        }
        set {
            this.starRatingField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string start {
        get {
            return this.startField;
        }
        set {
            this.startField = value;
        }
    }

    public DateTime StartDate
    {
        get
        {
            var tmp = DateTime.MinValue;
            DateTime.TryParseExact(this.startField, "yyyyMMddHHmmss zzz", null, System.Globalization.DateTimeStyles.AssumeLocal, out tmp);
            return tmp;
        }
    }

    public DateTime StopDate
    {
        get
        {
            var tmp = DateTime.MinValue;
            DateTime.TryParseExact(this.stopField, "yyyyMMddHHmmss zzz", null, System.Globalization.DateTimeStyles.AssumeLocal, out tmp);
            return tmp;
        }
    }
    
    [XmlAttributeAttribute()]
    public string stop {
        get {
            return this.stopField;
        }
        set {
            this.stopField = value;
        }
    }
    
    [XmlAttributeAttribute()]
    public string channel {
        get {
            return this.channelField;
        }
        set {
            this.channelField = value;
        }
    }
}
