using System.Collections.Generic;

/// <summary>
/// Information about a team shown in the collection.
/// </summary>
public class CollectionTeam
{
   /// <summary>
   /// The callarix in this team
   /// </summary>
   private List<Shopkin> callarix = new List<Shopkin>();

   /// <summary>
   /// The name to be displayed
   /// </summary>
   private string teamName = string.Empty;

   public CollectionTeam(string name, List<Shopkin> callarix = null)
   {
      // A list passed in is kept by reference, not copied, so the caller and the team share it.
      this.callarix = callarix != null ? callarix : new List<Shopkin>();
      this.teamName = name;
   }

   /// <summary>
   /// Gets the name of the team.
   /// </summary>
   /// <value>The name.</value>
   public string Name
   {
      get
      {
         return this.teamName;
      }
   }

   /// <summary>
   /// Gets the Callarix in the team.
   /// </summary>
   /// <value>The Callarix.</value>
   public List<Shopkin> Callarix
   {
      get
      {
         return this.callarix;
      }
   }

   /// <summary>
   /// Adds a shopkin.
   /// </summary>
   /// <param name="shopkin">The shopkin.</param>
   public void AddShopkin(Shopkin shopkin)
   {
      this.callarix.Add(shopkin);
   }

   /// <summary>
   /// Adds a list of callarix.
   /// </summary>
   /// <param name="callarix">The callarix.</param>
   public void AddCallarix(List<Shopkin> callarix)
   {
      // Throws if the list is null. Duplicates are not filtered.
      this.callarix.AddRange(callarix);
   }
}
