/*
 * Groups an ordered list of checks into payee-keyed entries, optionally merging checks that share
 * a payee key. Each check's key pairs its payee with the external object id from the payee link
 * whose program id matches the configured application name. The groups are built in a local list
 * while iterating in input order.
 */
using QBIntegrator.ClientHelpers;
using QBIntegrator.Models.Interfaces.Repositories;
using SelteTia.Configuration;
using SelteTia.Models;
using SelteTia.Needles;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SelteTia.Buisness
    {
    public class CheckProcessing:ICheckProcessing
        {
        private readonly IAppConfiguration _appConfiguration;
        private readonly ICheckRepository _checkRepository;

        public CheckProcessing(IAppConfiguration appConfiguration, ICheckRepository checkRepository)
            {
            _appConfiguration = appConfiguration;
            _checkRepository = checkRepository;
            
            }


        public void CreateChecks(List<MdlCheckView> orderedCheckRecords, bool combineChecks)
            {
                List<KeyValuePair<PayeeDetails, List<MdlCheckView>>> checkLines = new List<KeyValuePair<PayeeDetails, List<MdlCheckView>>>();

            foreach (var check in orderedCheckRecords)
                {
                // QBId ends up null when any link in the payload chain is null or when no link
                // matches the application name.
                PayeeDetails mdlPayeeKey = new PayeeDetails()
                    {
                    Payee = check.Payee,
                    QBId = check.CheckPayload?.CheckRequest?.Payee?.ExtLinks
                             .Where(st=> st.ExtProgramId==_appConfiguration.GetApplicationName())
                             .FirstOrDefault()?.ExternalObjectId,
                    };

                // The lookup is a linear scan using PayeeDetails' default equality, so the first
                // group with an equal key receives the check, and input order is kept within each
                // group.
                List<MdlCheckView> existingLines = combineChecks
                    ? checkLines.FirstOrDefault(l => EqualityComparer<PayeeDetails>.Default.Equals(l.Key, mdlPayeeKey)).Value
                    : null;
                if(existingLines != null)
                    {
                    existingLines.Add(check);
                    }
                else
                    {
                    // Without combining, every check gets its own entry, even when keys compare equal.
                    checkLines.Add(new KeyValuePair<PayeeDetails, List<MdlCheckView>>(mdlPayeeKey, new List<MdlCheckView>() { check }));
                    }

                
                }
            }
        }
    }
