/*
 * Keeps the signed-in customer and their address in a local LiteDB file and calls a remote API for
 * login, registration and password reset. Login and Register post to the API, then empty the
 * "customers" collection and insert the returned record, so these methods leave one customer
 * there. SignedIn and GetCustomer read that row. AddAddress does the same for "addresses", and
 * SignOut empties the customers, orders and addresses collections. Each method opens and disposes
 * its own database at settings.LocalDatabasePath, so no connection is held between calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using MiroLia.Moblile.Shared;
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Entities;

using LiteDB;

namespace MiroLia.Moblile.Shared.Services
{
    public class CustomerService
    {
        private readonly IApiClientBase apiClient;
        private readonly ISettings settings;

        public CustomerService(IApiClientBase apiClient, ISettings settings)
        {
            this.apiClient = apiClient;
            this.settings = settings;
        }

        public async Task<Customer> Login(string email, string password)
        {
            try
            {
                // The API's response, not the submitted credentials, is what gets stored; an
                // exception from Post propagates before the database is opened, leaving local data
                // as it was.
                var customer = await apiClient.Post<Customer, Customer>("login", new Customer { EmailAdddress = email, Password = password });

                using (var db = new LiteDatabase(settings.LocalDatabasePath))
                {
                    var customers = db.GetCollection<Customer>("customers");
                    // Clear out customer table as there should only ever be at most one entry
                    foreach (var c in customers.FindAll().ToList())
                    {
                        // ToList reads every document first, so the deletes do not run against a
                        // collection that is still being enumerated.
                        customers.Delete(c.Id);
                    }
                    // Add new
                    customers.Insert(customer);

                    return customer;
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see exactly what Post or LiteDB raised.
                throw;
            }
        }

        public async Task<Customer> Register(Customer customer)
        {
            try
            {
                // Validation runs before any network call, so a badly formatted address never
                // reaches the API; a null address makes IsValidEmail throw instead of returning
                // false.
                if (!IsValidEmail(customer.EmailAdddress))
                {
                    throw new ApplicationException("Email address format is not valid.");
                }

                // The parameter is replaced by the server's copy, so any fields the server fills
                // in are what gets stored and returned.
                customer = await apiClient.Post<Customer, Customer>("customer", customer);

                using (var db = new LiteDatabase(settings.LocalDatabasePath))
                {
                    var customers = db.GetCollection<Customer>("customers");
                    // Clear out customer table as there should only ever be at most one entry
                    foreach (var c in customers.FindAll().ToList())
                    {
                        customers.Delete(c.Id);
                    }
                    // Add new
                    customers.Insert(customer);

                    return customer;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<string> ForgotPassword(string emailAddress)
        {
            return await apiClient.Post<string, string>($"forgotpassword?emailAddress={Uri.EscapeDataString(emailAddress ?? string.Empty)}", null);
        }

        /// <summary>
        /// Signing out only deletes the rows in these three collections; the database file itself
        /// remains.
        /// </summary>
        public void SignOut()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var customers = db.GetCollection<Customer>("customers");
                // Clear out customer
                foreach (var c in customers.FindAll().ToList())
                {
                    customers.Delete(c.Id);
                }

                var orders = db.GetCollection<Order>("orders");
                // Clear out orders
                foreach (var o in orders.FindAll().ToList())
                {
                    orders.Delete(o.Id);
                }

                var addresses = db.GetCollection<Address>("addresses");
                // Clear out addresses
                foreach (var a in addresses.FindAll().ToList())
                {
                    addresses.Delete(a.Id);
                }
            }
        }

        /// <summary>
        /// Reflects only whether a customer row exists locally; nothing is checked with the server.
        /// </summary>
        public bool SignedIn()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var customers = db.GetCollection<Customer>("customers");
                return customers.FindAll().Any();
            }
        }

        public bool HasAddresses()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var addresses = db.GetCollection<Address>("addresses");
                return addresses.FindAll().Any();
            }
        }

        public void AddAddress(Address address)
        {
            // Starts as null so that "no error" can be told apart; += onto null acts like an empty
            // string, so a missing City/Town and Postcode give "City/Town required\nPostcode
            // required\n".
            string error = null;
            if(string.IsNullOrEmpty(address.AddressLine1))
            {
                error = "Address Line 1 required\n";
            }
            if (string.IsNullOrEmpty(address.CityTown))
            {
                error += "City/Town required\n";
            }
            if (string.IsNullOrEmpty(address.County))
            {
                error += "County required\n";
            }
            if (string.IsNullOrEmpty(address.Postcode))
            {
                error += "Postcode required\n";
            }
            // Every field is checked before throwing, so the message lists all missing fields at
            // once and nothing is written.
            if(error != null)
            {
                throw new ApplicationException(error);
            }

            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var addresses = db.GetCollection<Address>("addresses");
                // Clear out existing
                foreach (var c in addresses.FindAll().ToList())
                {
                    addresses.Delete(c.Id);
                }
                // Replaces any earlier address, so GetAddress and HasAddresses see only this one.
                addresses.Insert(address);
            }
        }

        public Customer GetCustomer()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var customers = db.GetCollection<Customer>("customers");
                // Returns null when no one is signed in.
                return customers.FindAll().FirstOrDefault();
            }
        }

        public Address GetAddress()
        {
            using (var db = new LiteDatabase(settings.LocalDatabasePath))
            {
                var addresses = db.GetCollection<Address>("addresses");
                return addresses.FindAll().FirstOrDefault();
            }
        }

        private bool IsValidEmail(string strIn)
        {
            // Accepts a dotted domain with a final part of two or more letters, or an address
            // literal in brackets; IsMatch throws on null.
            return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,}|[0-9]{1,3})(\]?)$");
        }
    }
}
