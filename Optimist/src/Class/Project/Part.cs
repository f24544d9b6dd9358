/*
 * Holds one piece to be cut: a length, a quantity, a tag and a cut at each end. It raises
 * PropertyChanged whenever any of these changes, and relays any change reported by either cut
 * object under the single name "Cut". Both cuts are subscribed in the constructors and re-wired in
 * the setters, so a cut replaced through a setter stops feeding this part's events. ToString
 * builds a compact label from quantity, end symbols, length and tag, and CompareTo orders parts by
 * length, then by cut types, then by tag.
 */
using System;
using OptimistCore;

namespace Optimist.Class.Project {
  [Serializable]
  public class Part : IPart, System.ComponentModel.INotifyPropertyChanged {
    private string m_sTag;
    public string Tag {get{return m_sTag;} set{
      if (m_sTag != value) {
        m_sTag = value;
        NotifyChanged("Tag");
      }
    }}
    /// <summary>
    /// The explicit IPart version delegates to the public CreateCopy; the cast back to IPart holds
    /// because that method always builds a Part.
    /// </summary>
    IPart IPart.CreateCopy() {
       return (IPart)(CreateCopy()); 
    }
    /// <summary>
    /// The copy starts from the parameterless constructor, then the initializer assigns CutLeft and
    /// CutRight through the setters. The copy therefore shares this part's cut objects, unlike
    /// Part(IPart), which builds new ones. The setters also unhook the copy's default UNDEFINED
    /// cuts. No events fire yet because the new object has no listeners.
    /// </summary>
    public IOptimizable CreateCopy() {
      return new Part() {
        CutLeft = CutLeft, 
        CutRight = CutRight, 
        Length = Length, 
        Quantity = Quantity, 
        Tag = Tag
      };
    }

    private ICut m_CutLeft;
    public ICut CutLeft {
      get { return m_CutLeft; }
      set {
        if (m_CutLeft != value) {
          // The old cut is unhooked before it is replaced, so a discarded cut no longer raises
          // "Cut" on this part. The `is` test also lets null, or a cut without change
          // notification, pass without subscribing.
          if (m_CutLeft is System.ComponentModel.INotifyPropertyChanged) {
            ((System.ComponentModel.INotifyPropertyChanged)m_CutLeft).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
          }
          m_CutLeft = value;
          if (m_CutLeft is System.ComponentModel.INotifyPropertyChanged) {
            ((System.ComponentModel.INotifyPropertyChanged)m_CutLeft).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
          }
          NotifyChanged("CutLeft");
        }
      }
    }

    private ICut m_CutRight;
    public ICut CutRight {
      get { return m_CutRight; }
      set {
        if (m_CutRight != value) {
          if (m_CutRight is System.ComponentModel.INotifyPropertyChanged) {
            ((System.ComponentModel.INotifyPropertyChanged)m_CutRight).PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
          }
          m_CutRight = value;
          if (m_CutRight is System.ComponentModel.INotifyPropertyChanged) {
            ((System.ComponentModel.INotifyPropertyChanged)m_CutRight).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
          }
          NotifyChanged("CutRight");
        }
      }
    }

    private double m_dLength;
    public double Length {
      get { return m_dLength; }
      set {
        if (m_dLength != value) {
          m_dLength = value;
          NotifyChanged("Length");
        }
      }
    }

    private int m_iQuantity;
    public int Quantity {
      get { return m_iQuantity; }
      set {
        if (m_iQuantity != value) {
          m_iQuantity = value;
          NotifyChanged("Quantity");
        }
      }
    }

    /// <summary>
    /// Raises only when a listener is attached; the sender is always this part, even for changes
    /// relayed from a cut.
    /// </summary>
    private void NotifyChanged(string p) {
      if (this.PropertyChanged != null) {
        PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(p));
      }
    }

    /// <summary>
    /// Every change inside either cut becomes the single name "Cut", so listeners can't tell from
    /// the event args which end changed.
    /// </summary>
    private void Part_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
      NotifyChanged("Cut");
    }

    /// <summary>
    /// Maps the right end's cut type to a short symbol for ToString. CutLeftString mirrors most
    /// symbols, e.g. BANAA_UIT gives ")" here and "(" on the left, so a label's two ends face each
    /// other. Types not listed give an empty string.
    /// </summary>
    private string CutRightString() {
      switch (CutRight.Type) {
        case cut_type.BANAA_UIT:
          return ")";
        case cut_type.DICHT:
          return "(";
        case cut_type.LANGE_SCHUINE:
          return "\\" ;
        case cut_type.KORTE_SCHUINE:
          return "/" ;
        case cut_type.LANGE_SCHUINE_OPEN:
          return "=\\";
        case cut_type.KORTE_SCHUINE_OPEN:
          return "=/";
        case cut_type.LANGE_SCHUINE_MISMATCH:
          return "\\=";
        case cut_type.KORTE_SCHUINE_MISMATCH:
          return "/=";
        case cut_type.OPENVAL:
          return "|";
        case cut_type.OPEN_DICHT:
          return "=|";
        case cut_type.DICHT_OPEN:
          return "|=";
        case cut_type.UNDEFINED:
          return"?";
        default:
          return String.Empty;
      }
    }
    private string CutLeftString() {
      switch (CutLeft.Type) {
        case cut_type.BANAA_UIT:
          return "(";
        case cut_type.DICHT:
          return ")";
        case cut_type.LANGE_SCHUINE:
          return "/" ;
        case cut_type.KORTE_SCHUINE:
          return "\\" ;
        case cut_type.LANGE_SCHUINE_OPEN:
          return "/=";
        case cut_type.KORTE_SCHUINE_OPEN:
          return "\\=";
        case cut_type.LANGE_SCHUINE_MISMATCH:
          return "=/";
        case cut_type.KORTE_SCHUINE_MISMATCH:
          return "=\\";
        case cut_type.OPENVAL:
          return "|";
        case cut_type.OPEN_DICHT:
          return "|=";
        case cut_type.DICHT_OPEN:
          return "=|";
        case cut_type.UNDEFINED:
          return"?";
        default:
          return String.Empty;
      }
    }
    /// <summary>
    /// Both ends start as UNDEFINED cuts and are hooked directly on the fields, bypassing the
    /// setters. The explicit cast throws InvalidCastException if Cut does not implement
    /// INotifyPropertyChanged.
    /// </summary>
    public Part() {
      m_CutLeft = new Cut(cut_type.UNDEFINED);
      ((System.ComponentModel.INotifyPropertyChanged)m_CutLeft).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
      m_CutRight = new Cut(cut_type.UNDEFINED);
      ((System.ComponentModel.INotifyPropertyChanged)m_CutRight).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
    }
    /// <summary>
    /// Values are copied from any IPart, but each cut is rebuilt as a new Cut from the source cut's
    /// Type only. Later changes to the source's cut objects therefore never reach this part.
    /// </summary>
    public Part(IPart piece) {
      this.m_iQuantity = piece.Quantity;
      this.m_dLength = piece.Length;
      this.m_sTag = piece.Tag;
      this.m_CutLeft = new Cut(piece.CutLeft.Type);
      ((System.ComponentModel.INotifyPropertyChanged)m_CutLeft).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
      this.m_CutRight = new Cut(piece.CutRight.Type);
      ((System.ComponentModel.INotifyPropertyChanged)m_CutRight).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Part_PropertyChanged);
    }
    /// <summary>
    /// The cast inside try turns any non-Part argument into false, and a null argument casts to
    /// null and is rejected by the next check. Quantity, exact double length, tag and both cuts
    /// (through their own Equals) must all match.
    /// </summary>
    public override bool Equals(object obj) {
      Part p;
      try {
        p = (Part)obj;
      } catch {
        return false;
      }
      if (p == null) {
        return false;
      }
      return this.m_iQuantity == p.Quantity
          && this.m_dLength == p.Length
          && this.m_sTag == p.Tag
          && this.m_CutLeft.Equals(p.CutLeft)
          && this.m_CutRight.Equals(p.CutRight);
    }
    public override int GetHashCode() {
      return base.GetHashCode();
    }
    /// <summary>
    /// Example: Quantity 3, Length 1250.5, both ends DICHT and Tag "A" give "3:)1250.5((A)" in a
    /// culture whose decimal separator is a period. A quantity of 1 or less drops the prefix. The
    /// "#.##" format renders a length of 0 as an empty string.
    /// </summary>
    public override string ToString() {
      string sToString = String.Empty;
      if (this.Quantity > 1) {
        sToString = Quantity + ":";
      }
      sToString += this.CutLeftString() + Length.ToString("#.##") + this.CutRightString();
      if (!String.IsNullOrEmpty(this.Tag)) {
        sToString += "(" + this.Tag + ")";
      }
      return sToString;
    }

    /// <summary>
    /// Lengths are compared first, then the left and right cut types as their enum integers. Only
    /// when other is a Part are ties broken by Tag: a null tag sorts after a non-null one, two
    /// nulls tie, and otherwise string.CompareTo decides. A non-Part that ties on all three returns
    /// 1.
    /// </summary>
    public int CompareTo(IOptimizable other) {
      int c = this.Length.CompareTo(other.Length);
      if (c != 0) {
        return c;
      }
      c = ((int)(this.CutLeft.Type)).CompareTo((int)other.CutLeft.Type);
      if (c != 0) {
        return c;
      }
      c = ((int)(this.CutRight.Type)).CompareTo((int)other.CutRight.Type);
      if (c != 0) {
        return c;
      }
      if (other is Part) {
        if (this.Tag == null && ((Part)other).Tag != null) {
          return 1;
        } else if (this.Tag == null && ((Part)other).Tag == null) {
          return 0;
        } else if (((Part)other).Tag == null) {
          return -1;
        }
        return this.Tag.CompareTo(((Part)other).Tag);
      }
      return 1;

    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

  }
}
