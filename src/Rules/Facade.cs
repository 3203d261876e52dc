/*
 * Static entry points for clients, grouped as Table, Info, Deal and Dealer. Each method takes
 * cards as int arrays or IUpCard arrays, together with trump suit and point bytes. It forwards
 * them unchanged to the matching Adapter method, so any work is done there. Card reads a trump
 * suit of 0 as a no-trump game and rejects trump points outside 1 to 13.
 */
using System;
using ValviDor.Rules.Analyze;
using ValviDor.Rules.Common;
using ValviDor.Rules.Interfaces;
using ValviDor.Rules.Tip;

namespace ValviDor.Rules
{
public static class Facade
{
	public static class Table
	{
		public static DealsInfo Deals(int[][] cards, byte trumpShp, byte trumpPt)
		{
			// Returns the per-play DealsInfo for a whole trick.
			return Adapter.Analyze.Table.Deals(cards, trumpShp, trumpPt);
		}
		public static DealsInfo Deals(IUpCard[][] cards, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Table.Deals(cards, trumpShp, trumpPt);
		}
	}

	public static class Info
	{
		public static AShape Shape(int[] cards, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Info.Shape(cards, trumpShp, trumpPt);
		}

		public static AShape Shape(IUpCard[] cards, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Info.Shape(cards, trumpShp, trumpPt);
		}
		public static bool Include(int[] cards, byte trumpShp, byte trumpPt, AShape ashape)
		{
			return Adapter.Analyze.Info.Include(cards, trumpShp, trumpPt, ashape);
		}
		public static bool Include(IUpCard[] cards, byte trumpShp, byte trumpPt, AShape ashape)
		{
			return Adapter.Analyze.Info.Include(cards, trumpShp, trumpPt, ashape);
		}
	}

	public static class Deal
	{
		public static DealType Type(int[] first, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.Type(first, trumpShp, trumpPt);
		}

		public static DealType Type(IUpCard[] first, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.Type(first, trumpShp, trumpPt);
		}

		public static DealType Type(int[] first, int[] follow, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.Type(first, follow, trumpShp, trumpPt);
		}

		public static DealType Type(IUpCard[] first, IUpCard[] follow, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.Type(first, follow, trumpShp, trumpPt);
		}

		//Valid(mySelectedCards)
		public static bool Valid(int[] mySelectedCards, byte trumpShp, byte trumpPt)
		{
			// This overload takes the selected cards themselves.
			return Adapter.Validity.Deal.Lead(mySelectedCards, trumpShp, trumpPt);
		}
		public static bool Valid(IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt)
		{
			// This overload passes the whole hand instead, and IUpCard carries a bSelect flag
			// alongside suit and number.
			return Adapter.Validity.Deal.Lead(myAllHandCard, trumpShp, trumpPt);
		}
		//Valid(firstDeal, myAllHandCard, mySelectedCards)
		public static bool Valid(int[] firstDeal, int[] myAllHandCard, int[] mySelectedCards, byte trumpShp, byte trumpPt)
		{
			return Adapter.Validity.Deal.Follow(firstDeal, myAllHandCard, mySelectedCards, trumpShp, trumpPt);
		}
		public static bool Valid(IUpCard[] firstDeal, IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt)
		{
			// Unlike the int overload, no separate selection array is passed.
			return Adapter.Validity.Deal.Follow(firstDeal, myAllHandCard, trumpShp, trumpPt);
		}

		/// <summary>
		/// previousDeals holds earlier plays of the trick. The overloads differ only in card
		/// encoding and in whether a selection or the whole hand is passed.
		/// </summary>
		public static bool IsKill(int[][] previousDeals, int[] mySelectedCards, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.IsKill(previousDeals, mySelectedCards, trumpShp, trumpPt);
		}
		public static bool IsKill(int[][] previousDeals, IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.IsKill(previousDeals, myAllHandCard, trumpShp, trumpPt);
		}
		public static bool IsKill(IUpCard[][] previousDeals, IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.IsKill(previousDeals, myAllHandCard, trumpShp, trumpPt);
		}
		public static bool IsSelectedAllFuzhu(IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt)
		{
			return Adapter.Analyze.Deal.IsSelectedAllFuzhu(myAllHandCard, trumpShp, trumpPt);
		}



		public static class Tip
		{
			/// <summary>
			/// Count is an out value, so the Adapter call must assign it.
			/// </summary>
			public static void Force(IUpCard[] firstDeal, IUpCard[] myAllHandCard, byte trumpShp, byte trumpPt, out int Count)
			{
				Adapter.Tip.Deal.Force(firstDeal, myAllHandCard, trumpShp, trumpPt, out Count);
			}

			public static void Select(int[] firstDeal, IUpCard[] myAllHandCard, int touchIndex, byte trumpShp, byte trumpPt)
			{
				Adapter.Tip.Select.Single(firstDeal, myAllHandCard, touchIndex, trumpShp, trumpPt);
			}
		}
	}


	public static class Dealer
	{
		public static int CompareSequence(int a, int b, int firstDealer)
		{
			// The only member that calls Analyze directly rather than an Adapter.
			return Analyze.Dealer.CompareSequence(a, b, firstDealer);
		}
	}
}
}
