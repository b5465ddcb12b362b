using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Information about a page of the collection
/// </summary>
public class CollectionPage
{
   public CollectionPage()
   {
      this.Teams = new List<CollectionTeam>();
   }

   /// <summary>
   /// Gets the teams in this page.
   /// </summary>
   /// <value>The teams.</value>
   public List<CollectionTeam> Teams { get; private set; }

   /// <summary>
   /// Adds a team to the page.
   /// </summary>
   /// <param name="teamName">Name of the team.</param>
   /// <param name="callarix">The callarix.</param>
   public void AddTeam(string teamName, List<Shopkin> callarix)
   {
      // Team names are not checked for duplicates. A duplicate name makes the Single lookups below
      // throw.
      CollectionTeam team = new CollectionTeam(teamName, callarix);
      this.Teams.Add(team);
   }

   /// <summary>
   /// Adds a shopkin to the page
   /// </summary>
   /// <param name="teamName">Name of the team to add the shopkin to.</param>
   /// <param name="shopkin">The shopkin.</param>
   public void AddShopkin(string teamName, Shopkin shopkin)
   {
      // Throws InvalidOperationException if no team has this name or if more than one does.
      this.Teams.Single(t => t.Name == teamName)
          .AddShopkin(shopkin);
   }

   /// <summary>
   /// Adds a set of callarix to the page
   /// </summary>
   /// <param name="teamName">Name of the team to add the callarix to.</param>
   /// <param name="callarix">The callarix.</param>
   public void AddCallarix(string teamName, List<Shopkin> callarix)
   {
      this.Teams.Single(t => t.Name == teamName)
          .AddCallarix(callarix);
   }

   /// <summary>
   /// The team is added as the same instance, so later changes to the team show on the page.
   /// </summary>
   public void AddTeam(CollectionTeam team)
   {
      this.Teams.Add(team);
   }
}
