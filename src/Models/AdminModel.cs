using Agate.Gems.Models.Base;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Mythic.Repo.Api.Common.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Mythic.Repo.Api.Common.Models
{
    /// <summary>
    /// Defining the model structure entity
    /// </summary>
    public sealed class AdminModel : BaseModel
    {
        // ---------- MEMBERS ----------
        /// <summary>
        /// Get or set unique user id
        /// </summary>
        [Required]
        [Column("admin_id")]
        public string AdminId { get; set; }

        /// <summary>
        /// Get or set user's email
        /// </summary>
        [Required]
        [EmailAddress]
        [Column("email")]
        public string Email { get; set; }

        /// <summary>
        /// Get or set user's password
        /// </summary>
        [Required]
        [Column("password")]
        public string Password { get; set; }

        /// <summary>
        /// Get or set user's role
        /// <para>Role: 0 - Admin, 1 - Superadmin</para>
        /// </summary>
        [Required]
        [Column("role")]
        public AdminRoleType Role { get; set; }

        /// <summary>
        /// Get or set user's state
        /// </summary>
        [Required]
        [Column("is_active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Get or set user's refresh token
        /// </summary>
        [Column("refresh_token")]
        [MaxLength(255)]
        public string? RefreshToken { get; set; }

        /// <summary>
        /// The column is datetime(6), so it keeps microsecond precision. The property is
        /// non-nullable, so a row with no refresh token still stores a date.
        /// </summary>
        [Column("token_expired", TypeName = "datetime(6)")]
        public DateTime TokenExpired { get; set; }
    }

    /// <summary>
    /// Define the table structure
    /// </summary>
    public sealed class AdminModelTypeConfiguration : IEntityTypeConfiguration<AdminModel>
    {
        public void Configure(EntityTypeBuilder<AdminModel> builder)
        {
            // EF Core maps the entity to the "admins" table.
            builder.ToTable("admins");
            
            // The unique index makes the database reject a second admin with the same AdminId.
            builder.HasIndex(m => m.AdminId)
                .IsUnique();

            // The unique index also makes the database reject a second admin with the same Email.
            builder.HasIndex(m => m.Email)
                .IsUnique();
        }
    }
}
