/*
 * Holds a single Type string, which the default constructor sets to "TE"; the copy constructor
 * copies Type without calling Init.
 */
using System;

namespace Cyvivia.Models
{
    public class Manifest
    {
        public String Type;

        public Manifest() { Init();}
        public Manifest(Manifest m)
        {
            this.Type = m.Type;
        }

        public void Init()
        {
            Type = "TE";
        }
    }
}
