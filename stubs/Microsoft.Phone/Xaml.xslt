<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in for the Windows Phone 8 SDK's XAML code generator: the x:Class, its x:Name fields, InitializeComponent. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
  <xsl:output method="text" />
  <xsl:param name="RootNamespace" />
  <xsl:param name="Uri" />
  <xsl:variable name="named" select="//*[@x:Name][not(ancestor::*[local-name() = 'DataTemplate'])]" />

  <xsl:template match="/*">
    <xsl:text>using System.Windows;
using System.Windows.Controls;

namespace </xsl:text><xsl:value-of select="$RootNamespace" /><xsl:text>
{
    public partial class </xsl:text><xsl:value-of select="substring-after(@x:Class, concat($RootNamespace, '.'))" /><xsl:text>
    {
</xsl:text>
    <xsl:for-each select="$named">
      <xsl:text>        internal </xsl:text><xsl:apply-templates select="." mode="type" /><xsl:value-of select="concat(' ', @x:Name, ';&#10;')" />
    </xsl:for-each>
    <xsl:text>
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new System.Uri("</xsl:text><xsl:value-of select="$Uri" /><xsl:text>", System.UriKind.Relative));
</xsl:text>
    <xsl:for-each select="$named">
      <xsl:value-of select="concat('            ', @x:Name, ' = (')" /><xsl:apply-templates select="." mode="type" /><xsl:text>)FindName("</xsl:text><xsl:value-of select="@x:Name" /><xsl:text>");
</xsl:text>
    </xsl:for-each>
    <xsl:text>        }
    }
}
</xsl:text>
  </xsl:template>

  <xsl:template match="*" mode="type">
    <xsl:if test="starts-with(namespace-uri(), 'clr-namespace:')">
      <xsl:value-of select="concat('global::', substring-before(concat(substring-after(namespace-uri(), 'clr-namespace:'), ';'), ';'), '.')" />
    </xsl:if>
    <xsl:value-of select="local-name()" />
  </xsl:template>

</xsl:stylesheet>
