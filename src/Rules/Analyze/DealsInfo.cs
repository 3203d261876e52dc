/*
 * Holds the result of a table analysis, namely the index of the highest deal and one DealInfo per
 * deal. Each type provides readable text for logging.
 */
using System;
using System.Linq;
using System.Text;
using ValviDor.Rules.Common;

namespace ValviDor.Rules.Analyze {
    public struct DealsInfo {
        public int HighestIndex;
        public DealInfo[] Deal;          
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Highest: {0}\n", HighestIndex);
            for(int i=0;i<Deal.Length;++i){
                sb.AppendFormat("#{0}: {1}", i, Deal[i].ToString());
                // Entries are separated by newlines, with none after the last.
                if (i + 1 < Deal.Length) sb.Append("\n");
            }
            return sb.ToString();
        }
    }

    public struct DealInfo {
        public DealType Type;//the deal type
        public AShape Shape; //the deal shape        
        public int Surpassing; //>=0: which deal is beaten / <0: beats none        
        public bool IsKill; //is killing
        public bool IsReKill;
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0} ({1})", Type, Shape);
            // A beating label appears only when Surpassing is non-negative; Re-Killing takes
            // precedence over Killing, and Killing over Surpassing.
            if (Surpassing >= 0) {
                sb.Append(" ");
                if (IsReKill) {
                    sb.Append("Re-Killing");
                }else if (IsKill) {
                    sb.Append("Killing");
                } else {
                    sb.Append("Surpassing");
                }
                sb.AppendFormat(" #{0}", Surpassing);
            }
            return sb.ToString();
        }
    }
}
