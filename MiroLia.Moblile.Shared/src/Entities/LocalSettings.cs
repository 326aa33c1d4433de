/*
 * Holds a CountryCode string keyed by a Guid Id.
 */
using System;
using LiteDB;

namespace MiroLia.Moblile.Shared.Entities
{
    public class LocalSettings
    {
        public LocalSettings()
        {
                
        }

        public Guid Id { get; set; }
        public string CountryCode { get; set; }
    }
}
