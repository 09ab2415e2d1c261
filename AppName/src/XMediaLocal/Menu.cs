/*
 * Describes one menu entry with an icon glyph, a title and a navigation target, and supplies a
 * default list of three entries.
 */
using System.Collections.Generic;

namespace XMediaLocal
{
    public class Menu
    {
        public string Icon { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }

        private List<Menu> listaMenu;

      public  List<Menu> ListaMenu
        {
            // The default list is built on first read and then cached; assigning null makes the
            // next read rebuild it, and the first two entries carry an empty Url.
            get => listaMenu ?? (listaMenu = new List<Menu>
        {
            new Menu
            {
                Icon = "\uea23",
                Title = "Reproducir Lista",
                Url = "",
            },
             new Menu
            {
                Icon = "\ue97d",
                Title = "Ordenar Lista",
                Url = ""
            },
              new Menu
            {
                Icon = "\ue82f",
                Title = "Configuración",
                Url = "ConfigPage"
            }

        });
            set => listaMenu = value;
        }
    }
}
