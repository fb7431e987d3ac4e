namespace TelnoVik.KZ.COM.Mtbz { public class MtbzManager { public MtbzManager(TelnoVik.KZ.Core.IKZ k){} } }
