/*
 * Declares the contract for turning ordered check records into checks, optionally combined.
 */
using SelteTia.Needles;
using System.Collections.Generic;

namespace SelteTia.Buisness
    {
    public interface ICheckProcessing
        {
        void CreateChecks(List<MdlCheckView> orderedCheckRecords, bool combineChecks);
        }
    }
