/*
 * Turns a match situation into display text through localized string IDs. The one-argument
 * overload maps each situation type to its own string and falls back to "-". The two-argument
 * overload builds on it, appending a run count for scoring plays and choosing dedicated home-run
 * strings by run count.
 */
using System.Text;
using UnityEngine;

namespace Unit
{
    public static class Utility
    {
        // 라이브 결과는 테이블 즉시연산 방식이 아님. 새로 추가 및 수정할 수 있도록 쓰기타입이니 바깥으로 빼둠
        public static string GetResultFromSituationType(Match.GameSituationType res)
        {
            // Any type not listed returns the literal "-" without a string lookup.
            switch (res)
            {
                case Match.GameSituationType.HIT:       return Manage.Utility.GetString(900351);
                case Match.GameSituationType.HIT_2B:    return Manage.Utility.GetString(900352);
                case Match.GameSituationType.HIT_3B:    return Manage.Utility.GetString(900353);
                case Match.GameSituationType.BB:        return Manage.Utility.GetString(900354);
                case Match.GameSituationType.HBP:       return Manage.Utility.GetString(900355);
                case Match.GameSituationType.SF:        return Manage.Utility.GetString(900356);
                case Match.GameSituationType.SAC:       return Manage.Utility.GetString(900357);
                case Match.GameSituationType.E:         return Manage.Utility.GetString(900358);
                case Match.GameSituationType.SB:        return Manage.Utility.GetString(900359);
                case Match.GameSituationType.CS:        return Manage.Utility.GetString(900360);
                case Match.GameSituationType.PKO:       return Manage.Utility.GetString(900361);
                case Match.GameSituationType.SO:        return Manage.Utility.GetString(900362);
                case Match.GameSituationType.GO:        return Manage.Utility.GetString(900363);
                case Match.GameSituationType.AO:        return Manage.Utility.GetString(900364);
                case Match.GameSituationType.GDP:       return Manage.Utility.GetString(900365);
                case Match.GameSituationType.TP:        return Manage.Utility.GetString(900366);
                case Match.GameSituationType.CHANGE_IN: return Manage.Utility.GetString(900372);
                case Match.GameSituationType.CHANGE_OUT: return Manage.Utility.GetString(900371);
                case Match.GameSituationType.HR:        return Manage.Utility.GetString(900368);
                case Match.GameSituationType.OOB:       return Manage.Utility.GetString(900393);
                default:
                    return "-";
            }
        }

        // 넘긴 extraValue는 타점 또는 안타에 따른 점수 결과 
        public static string GetResultFromSituationType(Match.GameSituationType res, int extraValue) 
        {
            // Both overloads cover the same twenty types, so the default below is reached only for
            // types the first overload also maps to "-".
            string result = GetResultFromSituationType(res);

            // The run text exists only for a positive extraValue; 0 or a negative value gives an
            // empty string.
            string rbi = extraValue > 0 ? Manage.Utility.GetStringFormat(900395, extraValue) : string.Empty;

            switch (res)
            {
                case Match.GameSituationType.HIT:     
                case Match.GameSituationType.HIT_2B:
                case Match.GameSituationType.HIT_3B: 
                case Match.GameSituationType.BB:
                case Match.GameSituationType.HBP:     
                case Match.GameSituationType.SF:
                case Match.GameSituationType.SAC:
                case Match.GameSituationType.GO:

                    // The space is always inserted, so with extraValue 0 a hit returns its string
                    // followed by a trailing space.
                    return $"{result} {rbi}";

                case Match.GameSituationType.E:         
                case Match.GameSituationType.SB:        
                case Match.GameSituationType.CS:        
                case Match.GameSituationType.OOB:       
                case Match.GameSituationType.PKO:   
                case Match.GameSituationType.SO:     
                case Match.GameSituationType.AO:       
                case Match.GameSituationType.GDP:      
                case Match.GameSituationType.TP:      
                case Match.GameSituationType.CHANGE_IN: 
                case Match.GameSituationType.CHANGE_OUT:
                    
                    // These types never show the run text, even when extraValue is positive.
                    return result;

                case Match.GameSituationType.HR:

                    // A home run with 1 to 4 runs uses its own string, 900388 to 900391, instead
                    // of the HR text plus a run count; any other value falls back to the plain HR
                    // string without run text.
                    if(1 == extraValue)
                        return Manage.Utility.GetString(900388);
                    else if(2 == extraValue)
                        return Manage.Utility.GetString(900389);
                    else if (3 == extraValue)
                        return Manage.Utility.GetString(900390);
                    else if (4 == extraValue)
                        return Manage.Utility.GetString(900391);
                    else
                        return result;

                default:
                    return "-";
            }
        }
    }
}
