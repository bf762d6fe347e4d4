/*
 * Extends NameMinViewModel with a NameId; the second constructor turns an existing name record
 * into a party record.
 */
using QBIntegrator.ClientHelpers.QuickBooks;
using System;

namespace QBIntegrator.Models.Integrator
{
    public class PartyNameViewModel : NameMinViewModel
    {
        public PartyNameViewModel()
        {

        }

        /// <summary>
        /// Copies each base field but leaves NameId unset; the two identity objects are shared by
        /// reference, not cloned, and a null argument throws NullReferenceException.
        /// </summary>
        public PartyNameViewModel(NameMinViewModel nameMinViewModel)
        {
            this.FullName = nameMinViewModel.FullName;
            this.Address = nameMinViewModel.Address;
            this.Phone = nameMinViewModel.Phone;
            this.FirstEmail = nameMinViewModel.FirstEmail;
            this.ValravikIdentity = nameMinViewModel.ValravikIdentity;
            this.QBIdentity = nameMinViewModel.QBIdentity;
        }

        public Guid NameId { get; set; }
    }
}
