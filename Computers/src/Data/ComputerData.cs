/*
 * Mutable record for one machine entry. Username and password start as empty strings. Computername
 * and domain start as null, Type starts at MachineType's default, and IsSelected is a plain flag.
 * No property validates or transforms what it stores.
 */
using System;

namespace Computers.Data
{
    public class ComputerData
    {
        /// <summary>
        /// These start empty rather than null, so reading Username or Password before assignment
        /// gives a usable string.
        /// </summary>
        string username = "";
        string password = "";
        string computername;
        MachineType type;
        string domain;

        bool isSelected;

        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        public string Username
        {
            get { return username; }
            set { username = value; }
        }

        public MachineType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string Computername
        {
            get { return computername; }
            set { computername = value; }
        }

        public string Domain
        {
            get { return domain; }
            set { domain = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }
    }
}
