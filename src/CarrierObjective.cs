/// <summary>
/// The carrier missions' objective intro: the same sequence as the DDG one.
/// </summary>
public class CarrierObjective : DDGObjective {
}
