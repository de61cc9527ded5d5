/*
 * Declares statistics reporting: four settable patterns, an init call, and three SendStat
 * overloads.
 */
using System;
using System.Collections.Generic;

namespace ZalbeVel.Core.Services
{
    public interface IStatisticsService
    {
        string PatternFirstLevel { get; set; }

        string PatternSecondLevel { get; set; }

        string PatternLastLevel { get; set; }

        string PatternEndProcedure { get; set; }

        void SendStat(string message);

        /// <summary>
        /// Takes a System.Type, so a caller can report by class instead of by text.
        /// </summary>
        void SendStat(System.Type type);

        /// <summary>
        /// The richest overload, with a message plus text properties and numeric measurements.
        /// </summary>
        void SendStat(string message, Dictionary<string, string> properties, Dictionary<string, double> measurements);

        void initStat();
    }
}
