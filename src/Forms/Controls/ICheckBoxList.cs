/*
 * Check-box list filled from a map, optionally with a select-all item or appended, returning
 * selected items by ref.
 */
namespace TelnoVik.KZ.COM.Forms.Controls
{
  using usefulLib;

  internal interface ICheckBoxList
  {
    void FillList(IMapString map);

    void FillList(IMapString map, bool addItemSelectAll);

    void FillList(IMapString map, bool addItemSelectAll, bool appendToEndOfList);

    void GetSelectedItems(ref IMapString map);

    void SetAllItems(bool value);
  }
}
