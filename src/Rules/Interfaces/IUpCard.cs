/*
 * Client card contract: appearance suit and number bytes plus a selection flag.
 */
namespace ValviDor.Rules.Interfaces
{

public interface IUpCard
{
	byte m_Shape
	{
		get;
		set;
	}
	byte m_Number
	{
		get;
		set;
	}
	bool bSelect
	{
		get;
		set;
	}
}
}
